/*
 * Colour choices for laser sprites, and an interface for sprites whose laser colour can be read
 * and set.
 */
namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public enum LaserColor
    {
        /// <summary>ピンク</summary>
        Pink,
        /// <summary>紫</summary>
        Purple,
        /// <summary>青</summary>
        Blue,
        /// <summary>水色</summary>
        Cyan,
        /// <summary>黄色</summary>
        Yellow,
        /// <summary>オレンジ</summary>
        Orange,
    };

    public interface ILaser
    {
        LaserColor Color { get; set; }
    }
}
