namespace ThreeMinutesShooting.Model.EnemyBullets.Strategy {
    public class StopStrategy : UpdateStrategy {
        public int stopflames;

        // stopflamesの間その場に止まる
        protected override bool UpdateProc(BulletWithCommand instance) {
            substatus++;

            if (substatus >= stopflames) return true;

            return false;
        }
    }
}
