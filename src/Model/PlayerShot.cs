/*
 * A player bullet that flies in a straight line at speed 8 along radians, has a 5 × 5 collision
 * square centred on its position, and queues itself for removal once it is 20 px above the stage.
 */
using ThreeMinutesShooting.Model.Collisions;
using System;

namespace ThreeMinutesShooting.Model
{
    public class PlayerShot : Object
    {
        public bool isHit;

        public double radians;

        public Collision collision;

        public PlayerShot()
        {
            var col = new CollisionRect(this);
            collision = col;

            col.indexX = -5 / 2.0;
            col.indexY = -5 / 2.0;
            col.width = 5;
            col.height = 5;
            speed = 8;
        }

        public override void Update()
        {
            // Saves the position before the step; radians −π/2 gives a step of (0, −8).
            lastposition = position;

            vector.x = Math.Cos(radians) * speed;
            vector.y = Math.Sin(radians) * speed;
            position.X += vector.x;
            position.Y += vector.y;

            if (position.Y < -20)
            {
                ObjData.Instance._bulletArray2remove.Add(this);
            }
            OnMoved(this);
        }
    }
}
