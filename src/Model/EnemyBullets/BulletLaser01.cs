/*
 * Laser bullet that falls straight down at speed. Each frame its segment collision turns by
 * rotateSpeed, clockwise or anticlockwise according to type.
 */
using System;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model.EnemyBullets
{
    public class BulletLaser01 : EnemyBullet
    {

        public enum Type
        {
            AntiClockwise,
            Clockwise,
        }
        public double rotateSpeed ;
        public Type type ;
        double inclination;
        public double Inclination
        {
            get
            {
                return inclination;
            }
            // Also writes the angle into the CollisionSegment, so hit tests follow the rotation.
            // The cast needs collision to already be a CollisionSegment.
            set
            {
                ((CollisionSegment)collision).angle = value;
                inclination = value;
            }
        }

        public BulletLaser01()
            : base()
        {
            // A segment 10 wide and 180 long replaces the base collision shape.
            CollisionSegment cs = new CollisionSegment(this);
            cs.width = 10;
            cs.length = 180;
            collision = cs;
            // Runs after collision is assigned, so the setter's cast finds the segment.
            Inclination = 0;
        }

        public override void Update()
        {
            switch(type){
                case Type.AntiClockwise:
                    Inclination -= rotateSpeed;
                    break;
                case Type.Clockwise:
                    Inclination += rotateSpeed;
                    break;
            }
            vector.x = 0;
            vector.y = speed;//上から下へ
            position.X += vector.x;
            position.Y += vector.y;
            if (position.Y > GameScreen.Instance.Stage.Height + 30)
            {
                // Queued in the removal list rather than removed at once. Only the bottom edge,
                // plus 30 pixels, is checked.
                ObjData.Instance._enemybulletArray2remove.Add(this);
            }
            OnMoved(this);
        }
    }
}
