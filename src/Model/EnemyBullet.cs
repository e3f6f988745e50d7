/*
 * RemovableObject declares the Remove and Add hooks. EnemyBullet implements Remove by queuing the
 * bullet on its list2Remove, and it carries a collision shape and a grazed flag.
 */
using System;
using System.Collections.Generic;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model
{
    public abstract class RemovableObject : Object
    {
        public abstract void Remove();
        public abstract void Add();
    }

    public class EnemyBullet : RemovableObject
    {
        public enum BulletColor
        {
            Red,
            Cyan,
            Blue,
            Orange,
            White,
            Yellow,
            Violet,
            Green,
        }

        public bool IsGrazed;
        public Collision collision;
        public List<EnemyBullet> list2Remove;
        public override void Remove()
        {
            // list2Remove must be assigned before this is called, or the Add throws.
            this.list2Remove.Add(this);
        }
        public override void Add()
        {
        }
    }
}
