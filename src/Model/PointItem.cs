/*
 * A score item that, after base.Update's own movement, is also pulled toward ObjData's player from
 * its seventh update on.
 */
using ThreeMinutesShooting.Model.Collisions;
using System;

namespace ThreeMinutesShooting.Model
{
    /// <summary>
    /// 点数アイテム
    /// </summary>
    public class PointItem : Item
    {
        public const int score = 100;

        private int substatus;

        public PointItem()
        {

            collision = new Collisions.CollisionCircle(this);

            ((CollisionCircle)collision).radius = 4;
        }

        public override void Update()
        {
            base.Update();

            if (substatus > 5)
            {
                var dy = ObjData.Instance._player.position.Y - position.Y;
                var dx = ObjData.Instance._player.position.X - position.X;
                var radian = Math.Atan2(dy, dx);
                // len is the distance to the player, capped per frame at 10 until substatus 19 and
                // at 15 after that, so an item closer than the cap lands exactly on the player; 30
                // px away at substatus 8, it moves 10 px.
                var len = Math.Pow(dy * dy + dx * dx, 0.5);
                if (substatus < 20)
                {
                    if (len > 10) len = 10;
                }
                else
                {
                    if (len > 15) len = 15;
                }
                vector.y = Math.Sin(radian) * len;
                vector.x = Math.Cos(radian) * len;
                position.X += vector.x;
                position.Y += vector.y;
            }
            substatus++;

            OnMoved(this);
        }

    }

}
