/*
 * A straight-moving enemy bullet whose speed changes by a fixed acceleration each frame. Its
 * collision circle is sized by a shape type chosen through SetCollision. Update moves the bullet
 * and queues it for removal once it is 30 px outside the stage, then raises OnMoved for its
 * sprite.
 */
using System;

namespace ThreeMinutesShooting.Model.EnemyBullets
{
    public class EnemyBulletNormal : EnemyBullet
    {
        /// <summary>
        /// Added to speed once per frame. A negative value slows the bullet, and speed can pass
        /// zero and reverse the direction of travel.
        /// </summary>
        public double acceleration;
        
        private BulletColor bulletColors = BulletColor.White;

        public enum Type
        {
            komaru,
            maru,
            omaru,
            uroko,
            fuda,
            sakurapetal,
            sakura,
            cathead,
            gari2laser,
            cat
        }

        public EnemyBulletNormal()
        {
            
        }
        
        /// <summary>
        /// Virtual, so derived bullets can tie a colour change to other state.
        /// </summary>
        public virtual BulletColor BulletColors
        {
            get { return bulletColors; }
            set { bulletColors = value; }
        }

        /// <summary>
        /// Replaces any existing collision with a single circle. The radius depends on the shape
        /// type, from 1.5 for the small types up to 13.5 for omaru.
        /// </summary>
        public void SetCollision(Type type)
        {
            var a = new Collisions.CollisionCircle(this);
            this.collision = a;
            
            switch (type)
            {
                case EnemyBulletNormal.Type.komaru:
                    a.radius = 1.5;
                    break;
                case EnemyBulletNormal.Type.maru:
                    a.radius = 4.0;
                    break;
                case EnemyBulletNormal.Type.omaru:
                    a.radius = 13.5;
                    break;
                case EnemyBulletNormal.Type.uroko:
                    a.radius = 1.5;
                    break;
                case EnemyBulletNormal.Type.fuda:
                    a.radius = 1.5;
                    break;
                case EnemyBulletNormal.Type.sakurapetal:
                    a.radius = 1.8;
                    break;
                case EnemyBulletNormal.Type.sakura:
                    a.radius = 4.0;
                    break;
                case EnemyBulletNormal.Type.cathead:
                    a.radius = 5.0;
                    break;
                case EnemyBulletNormal.Type.gari2laser:
                    a.radius = 4.5;
                    break;
                case EnemyBulletNormal.Type.cat:
                    a.radius = 5.0;
                    break;
            }
        }

        /// <summary>
        /// Hides the base Remove with new rather than overriding it. A call through an EnemyBullet
        /// or RemovableObject reference runs the base version, which uses list2Remove.
        /// </summary>
        public new void Remove()
        {
            ObjData.Instance._enemybulletArray2remove.Add(this);
        }

        public override void Update()
        {
            vector.x = Math.Cos(radian) * speed;
            vector.y = Math.Sin(radian) * speed;
            // Speed is raised after this frame's velocity is computed, so a new acceleration shows
            // from the next frame. For example, speed 2 and acceleration 0.1 move 2 px, then 2.1
            // px.
            speed += acceleration;
            position.X += vector.x;
            position.Y += vector.y;
            // The bullet is queued only once fully outside a 30 px margin, so sprites leave the
            // screen smoothly before they vanish.
            if (position.X < -30 || GameScreen.Instance.Stage.Width + 30 < position.X) { Remove(); }
            if (position.Y < -30 || GameScreen.Instance.Stage.Height + 30 < position.Y) { Remove(); }
            this.OnMoved(this);
        }
    }
}
