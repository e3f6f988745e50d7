/*
 * Circular collision shape for a game object; adds only a radius to the base Collision.
 */
namespace ThreeMinutesShooting.Model.Collisions
{
    using System;
    using System.Windows;

    public class CollisionCircle : Collision
    {
        public double radius;

        public CollisionCircle(Model.Object owner)
            : base(owner)
        {
        }
    }
}
