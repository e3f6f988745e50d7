/*
 * Base class for a hit shape that belongs to a game object. The next field links shapes into a
 * chain, so one owner can carry several shapes.
 */
using System;
using System.Windows;

namespace ThreeMinutesShooting.Model.Collisions
{
    public abstract class Collision
    {
        public bool IsToCheck;
        public Point position;
        public Collision next;
        public Object Owner;

        public Collision(Object obj)
        {
            this.Owner = obj;
            this.next = null;
            this.IsToCheck = true;
        }
    }
}
