/*
 * A short-lived visual effect that counts frames in substatus and queues itself for removal once
 * its type's lifetime is reached. On every frame it raises OnMoved so its sprite can redraw.
 */
using System;

namespace ThreeMinutesShooting.Model
{
    public class Effect : Object
    {
        public enum Type
        {
            HitPlayerShot,
            EnemyCaracterImage,
            Grazing,
            BulletBorn,
            PointItemAppearance,
            YouGotABonus,
        }

        /// <summary>
        /// Frames this effect has lived. It starts at the default 0 and goes up by one per Update
        /// until the type's limit is hit.
        /// </summary>
        public int substatus;
        public Type type;
        public Effect(Type _type)
        {
            this.type = _type;
        }

        public override void Update()
        {
            switch (type)
            {
                // Drifts up 4 px per frame. Because the test is a strict greater-than, it is
                // queued on the update after substatus reaches 181, later than the other types,
                // which use >=.
                case Type.EnemyCaracterImage:
                    position.Y -= 4;
                    // Removal goes through the shared to-remove list rather than the live list, so
                    // the effect list is not changed while it is being iterated.
                    if (180 < substatus){ ObjData.Instance._effectArray2remove.Add(this); }
                    else { substatus++; }
                    break;
                case Type.Grazing:
                    // With a limit of 15, the effect is queued on its 16th Update, once substatus
                    // has been raised 15 times.
                    if (15 <= substatus) { ObjData.Instance._effectArray2remove.Add(this); }
                    else { substatus++; }
                    break;
                case Type.HitPlayerShot:
                    if (30 <= substatus) { ObjData.Instance._effectArray2remove.Add(this); }
                    else { substatus++; }
                    break;
                case Type.BulletBorn:
                    if (30 <= substatus) { ObjData.Instance._effectArray2remove.Add(this); }
                    else { substatus++; }
                    break;
                case Type.PointItemAppearance:
                    if (30 <= substatus) { ObjData.Instance._effectArray2remove.Add(this); }
                    else { substatus++; }
                    break;
                case Type.YouGotABonus: 
                    if (60 <= substatus) { ObjData.Instance._effectArray2remove.Add(this); }
                    else { substatus++; }
                    break;
            }
            // Raised on every frame, even the one that queued the effect for removal, so the
            // sprite always gets a last update.
            this.OnMoved(this);
        }
    }
}
