/*
 * Defines the frame-by-frame steps a BulletWithCommand runs in order. Update calls the subclass's
 * UpdateProc. When the step reports it is done, Update recomputes speed and radian from the
 * velocity vector. A following step that starts from speed and radian therefore continues in the
 * current direction.
 */
using System.Windows;
using GameHelper;
using System.Linq.Expressions;

using ThreeMinutesShooting.Sprite;
using System.Windows.Controls;
using ThreeMinutesShooting.Data;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;


namespace ThreeMinutesShooting.Model.EnemyBullets {
    public abstract class UpdateStrategy{
        protected int substatus;

        // 戻り値 true:次のデータへ
        protected abstract bool UpdateProc(BulletWithCommand instance);

        public bool Update(BulletWithCommand instance) {
            bool rtn = UpdateProc(instance);
            if (rtn==false) return false;

            //直線速度の整合性をとる
            instance.speed = System.Math.Pow(instance.vector.x * instance.vector.x + instance.vector.y * instance.vector.y, 1.0 / 2.0);
            instance.radian = System.Math.Atan2(instance.vector.y, instance.vector.x);

            return true;                    
        }
    }
    /// <summary>
    /// In this step UpdateProc never changes the bullet's position or vector. It resets phase on
    /// its first call and finishes once substatus exceeds period, which is the 1001st call with the
    /// default of 1000.
    /// </summary>
    public class ZigzagStrategy : UpdateStrategy {
        public double frequency = 0.2;              //周波数
        public double width = 100.0;                //振幅
        public int period = 1000;                //周期

        public double phaseInit;

        double phase;


        protected override bool UpdateProc(BulletWithCommand instance) {
            if (substatus == 0){
                phase = phaseInit;
            }
            substatus++;

            if (substatus > period) return true;

            return false;
        }

        
    }
}
