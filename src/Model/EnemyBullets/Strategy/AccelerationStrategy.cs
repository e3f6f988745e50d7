/*
 * Implements a bullet step that applies constant acceleration.
 */
using System.Windows;
using GameHelper;
using System.Linq.Expressions;

using ThreeMinutesShooting.Sprite;
using System.Windows.Controls;
using ThreeMinutesShooting.Data;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;


namespace ThreeMinutesShooting.Model.EnemyBullets.Strategy {
    public class AccelerationStrategy : UpdateStrategy {
        public double accelerationRadian;
        public double acceleration;
        public int accelerationFrames;

        public double initialSpeed = -1.0;
        public double initialRadian = -1.0;


        /// <summary>
        /// On its first call (substatus 0), this sets the velocity from initialSpeed and
        /// initialRadian when initialSpeed is 0 or more. Otherwise the -1 default keeps the
        /// bullet's current speed and radian. Every call then adds the acceleration vector and
        /// moves the bullet by the velocity. The step finishes after accelerationFrames + 1 calls,
        /// so a value of 3 gives 4 frames. substatus is never reset here, so the setup runs only
        /// once per strategy object.
        /// </summary>
        protected override bool UpdateProc(BulletWithCommand instance) {
            if (substatus == 0){
                if (initialSpeed >= 0.0) {
                    instance.speed = initialSpeed;
                    instance.vector.x = instance.speed * System.Math.Cos(initialRadian);
                    instance.vector.y = instance.speed * System.Math.Sin(initialRadian);
                } else {
                    instance.vector.x = instance.speed * System.Math.Cos(instance.radian);
                    instance.vector.y = instance.speed * System.Math.Sin(instance.radian);
                }
            }
            instance.vector.x += System.Math.Cos(accelerationRadian)*acceleration;
            instance.vector.y += System.Math.Sin(accelerationRadian)*acceleration;

            instance.position.X += instance.vector.x;
            instance.position.Y += instance.vector.y;
            
            substatus++;

            if (substatus > accelerationFrames) return true;

            return false;
        }
    }
    
}
