/*
 * Holds a rectangle's position and size as a Collision shape tied to an owner object.
 */
using System;
using ThreeMinutesShooting.Model;

namespace ThreeMinutesShooting.Model.Collisions
{
    public class CollisionRect:Collision
    {
        public double indexX;
        public double indexY;
        public double width ;
        public double height;

        public CollisionRect(Object owner) : base(owner)
        {
            

        }

       
    }
}
