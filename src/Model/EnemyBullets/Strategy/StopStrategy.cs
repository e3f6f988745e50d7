/*
 * Each UpdateProc call raises substatus by one and returns true from the call where it reaches
 * stopframes; with stopframes 0 or less, that is the first call.
 */
namespace ThreeMinutesShooting.Model.EnemyBullets.Strategy {
    public class StopStrategy : UpdateStrategy {
        public int stopframes;

        // stopframesの間その場に止まる
        protected override bool UpdateProc(BulletWithCommand instance) {
            substatus++;

            if (substatus >= stopframes) return true;

            return false;
        }
    }
}
