/*
 * Enemy bullet that sits still through three timed color phases, then flies straight along radian
 * at speed.
 */
using System;
using ThreeMinutesShooting.Model.EnemyBullets;

namespace ThreeMinutesShooting.Model.EnemyBullets
{
    public class BulletKatoriSenko : EnemyBulletNormal
    {
        protected int substatus = 0;
        public int StopFrame1;
        public int StopFrame2;
        public int StopFrame3;

        public override void Update()
        {
            // substatus counts Update calls. With StopFrame1=10, StopFrame2=20 and StopFrame3=30,
            // the bullet is green for frames 1-10, red for 11-20, and white and still for 21-30.
            // It moves from frame 31.
            substatus++;
            if (substatus > StopFrame3)
            {
                BulletColors = BulletColor.White;

                vector.x = Math.Cos(radian) * speed;
                vector.y = Math.Sin(radian) * speed;
                position.X += vector.x;
                position.Y += vector.y;
                // A 30-pixel margin past each stage edge lets the bullet leave the screen fully
                // before it is removed.
                if (position.X < -30 || position.X > GameScreen.Instance.stageWidth + 30)
                {
                    Remove();
                }
                else if (position.Y < -30 || position.Y > GameScreen.Instance.stageHeight + 30)
                {
                    Remove();

                }
            }
            else if (substatus > StopFrame2)
            {
                BulletColors = BulletColor.White;
            }
            else if (substatus > StopFrame1)
            {
                BulletColors = BulletColor.Red;
            }
            else
            {
                BulletColors = BulletColor.Green;
            }
            OnMoved(this);
        }
    }
}
