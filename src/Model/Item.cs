/*
 * A collectible object that carries one collision shape chain for hit tests.
 */
using System;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model
{
    public class Item : Object
    {
        public Collision collision;
    }
}
