/*
 * A bullet that bounces off the left, right and top edges of the stage. It does not bounce off the
 * bottom, so it leaves there and is removed.
 */
using System;

namespace ThreeMinutesShooting.Model.EnemyBullets
{
    public class BulletBound : EnemyBulletNormal
    {
        /// <summary>
        /// Half the bullet's width, used to push its centre back inside the wall on contact.
        /// </summary>
        private double size = 10;

        public override void Update()
        {
            // Unlike the base bullet, no acceleration is applied here, so speed stays fixed.
            vector.x = Math.Cos(radian) * speed;
            vector.y = Math.Sin(radian) * speed;
            position.X += vector.x;
            position.Y += vector.y;

            if (position.X - size < 0)
            {
                position.X = size;
                // Flips only the horizontal direction. For example, radian 0 at the right wall
                // becomes atan2(0, -speed) = π, which moves left.
                radian = Math.Atan2(vector.y, -vector.x);
            }
            else if (position.X + size > GameScreen.Instance.Stage.Width)
            {
                position.X = GameScreen.Instance.Stage.Width - size;
                radian = Math.Atan2(vector.y, -vector.x);
            }

            if (position.Y - size < 0)
            {
                position.Y = size;
                // Flips only the vertical direction, so a bullet heading up comes back down.
                radian = Math.Atan2(-vector.y, vector.x);
            }

            // Past 30 px outside the stage, the bullet is queued for removal.
            if (position.X < -30 || GameScreen.Instance.Stage.Width + 30 < position.X) { ObjData.Instance._enemybulletArray2remove.Add(this); }
            if (position.Y < -30 || GameScreen.Instance.Stage.Height + 30 < position.Y) { ObjData.Instance._enemybulletArray2remove.Add(this); }
            this.OnMoved(this);
        }
    }
}
