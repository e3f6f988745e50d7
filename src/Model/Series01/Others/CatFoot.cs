/*
 * An orbiting enemy part that circles its host at a fixed distance. Each frame it takes its
 * velocity from its own movement, so its sprite can face the way it travels.
 */
using System;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model.Series01.Others
{
    /// <summary>
    /// ボスの周りを回る猫
    /// </summary>
    public class CatFoot : EnemyObject
    {
        /// <summary>
        /// Orbit radius in pixels from the host's centre.
        /// </summary>
        private const double Distance = 60;

        /// <summary>
        /// π/90 is 2° per frame, so a full orbit takes 180 frames.
        /// </summary>
        private const double AngularSpeed = Math.PI / 90;

        private EnemyObject _enemy;

        public CatFoot(EnemyObject enemy, double radian)
            : base()
        {
            _enemy = enemy;
            this.radian = radian;

            // 自機の弾(矩形)にも自機(円)にも当たる
            var rect = new CollisionRect(this);
            rect.width = 20;
            rect.height = 20;
            // Offsets the 20×20 rectangle by half its size, so it is centred on the position.
            rect.indexX = -rect.width / 2.0;
            rect.indexY = -rect.height / 2.0;
            var circle = new CollisionCircle(this);
            circle.radius = 10;
            rect.next = circle;
            collision = rect;

            // Placed on the orbit at once, so its first frame does not jump.
            position.X = _enemy.position.X + Math.Cos(radian) * Distance;
            position.Y = _enemy.position.Y + Math.Sin(radian) * Distance;
        }

        public override void Update()
        {
            lastposition = position;

            radian += AngularSpeed;
            position.X = _enemy.position.X + Math.Cos(radian) * Distance;
            position.Y = _enemy.position.Y + Math.Sin(radian) * Distance;

            // Velocity is the difference from last frame. It is roughly tangent to the circle and
            // also carries any movement of the host.
            vector.x = position.X - lastposition.X;
            vector.y = position.Y - lastposition.Y;

            OnMoved(this);
        }
    }
}
