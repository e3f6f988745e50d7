/*
 * A boss attack pattern built on SpellCard. The boss first moves to a start point at the top
 * center of the stage. It then holds in the Gyuin phase, during which a character image effect is
 * shown, and finally loops a 160-step cycle of falling cherry-blossom bullets. Each bullet is an
 * EnemyBulletNormal model registered in ObjData.Instance._enemybulletArray and paired with a
 * SakuraPetal or Sakura sprite added to GameScreen.Instance.Bullets. The two halves of the cycle
 * use different start rows and angles, and small petals spawn more often once the enemy's life
 * drops below half.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    public class Ohanami : SpellCard
    {
        /// <summary>
        /// One generator per card instance supplies the x jitter, speed and angle spread of every
        /// bullet.
        /// </summary>
        private Random random;

        public override int GetLifeMax()
        {
            // Also becomes enemy.LifeMax when shooting starts. Because haveGyuin is true, it also
            // sets the bonus in SpellCard.GetBonus: 1200 * 10000 = 12,000,000.
            return 1200;
        }

        public override string Name
        {
            get { return "Ohanami"; }
        }

        private int bulletStatus;

        public Ohanami(Enemy enemy)
            : base(enemy)
        {
            this.count = 60 * 40;

            Point a = new Point();
            a.X = GameScreen.Instance.Stage.Width / 2;
            a.Y = 120;
            this.startpositions.Add(a);

            // Set after the base constructor, which resets haveGyuin to false, so this card does
            // pass through the Gyuin phase and does earn a bonus.
            this.haveGyuin = true;
            // Substances refers to the shared ObjData list itself, so the objects moved during
            // Moving are the same ones the rest of the game holds.
            this.Substances = ObjData.Instance._substanceArray;

            this.random = new Random();
        }

        public override void Update()
        {
            switch (this.status)
            {
                case Status.Moving:
                    UpdateMoving();
                    // UpdateMoving resets substatus to 0 when it switches phase; skipping the
                    // increment then lets the next phase start from 0.
                    if (this.status == Status.Moving)
                        substatus++;
                    break;

                case Status.Gyuin:
                    // substatus is 0 only on the first Gyuin call, so the character image effect
                    // is created and added to the screen once.
                    if (substatus == 0)
                    {
                        Effect e = new Effect(Effect.Type.EnemyCaracterImage);
                        e.position = ImageStartPoint;
                        UserControl s = new ThreeMinutesShooting.Sprite.Series01.EnemyCharacterImage(e);
                        ObjData.Instance._effectArray.Add(e);
                        GameScreen.Instance.AddEffect(s);
                    }
                    // Gyuin switches to Shooting once substatus passes 180 and resets it to 0; the
                    // status check below keeps that 0 from being bumped to 1.
                    Gyuin();
                    if (this.status == Status.Gyuin)
                        substatus++;
                    break;

                case Status.Shooting:
                    // 体力が半分を切ると花びらの間隔が短くなる
                    int interval;
                    // BeToShooting sets LifeMax to 1200, so the spacing tightens from 20 to 18
                    // steps once life falls below 600.
                    if (enemy.Life < enemy.LifeMax / 2)
                        interval = 18;
                    else
                        interval = 20;

                    double baseRadian;
                    // substatus runs from 0 to 159 and wraps below, so steps 0 to 79 use the first
                    // pattern and steps 80 to 159 the second.
                    if (this.substatus < 80)
                    {
                        // 左上から右下へ
                        baseRadian = Math.PI / 3;

                        // With interval 20, this row fires at steps 0, 20, 40 and 60, and the
                        // offset row below at 10, 30, 50 and 70. With interval 18, this row fires
                        // at 0, 18, 36, 54 and 72, and the offset row at 9, 27, 45 and 63.
                        if (substatus % interval == 0)
                        {
                            // Six petals start at x = -20, 60, 140, 220, 300 and 380, each shifted
                            // right by 0 to 19, at y = -5. Their speed runs from 0.7 to under 1.7
                            // and their heading from 60° to under 90°.
                            for (int i = -20; i < 420; i += 80)
                            {
                                int randint = random.Next(20);
                                EnemyBullets.EnemyBulletNormal hitbullet = new EnemyBullets.EnemyBulletNormal();
                                hitbullet.position.Y = -5;
                                hitbullet.position.X = i + randint;
                                hitbullet.speed = 0.7 + random.NextDouble();
                                hitbullet.radian = baseRadian + random.NextDouble() * 30 * Math.PI / 180;
                                hitbullet.SetCollision(EnemyBullets.EnemyBulletNormal.Type.sakurapetal);
                                ObjData.Instance._enemybulletArray.Add(hitbullet);

                                UserControl d = new Sprite.EnemyBullet.SakuraPetal(hitbullet);
                                GameScreen.Instance.Bullets.Children.Add(d);
                            }
                        }
                        else if (substatus % interval == interval / 2)
                        {
                            // The offset row starts 40 units further left, at x = -60, 20, 100,
                            // 180, 260 and 340, so consecutive rows interleave.
                            for (int i = -60; i < 420; i += 80)
                            {
                                int randint = random.Next(20);
                                EnemyBullets.EnemyBulletNormal hitbullet = new EnemyBullets.EnemyBulletNormal();
                                hitbullet.position.Y = -5;
                                hitbullet.position.X = i + randint;
                                hitbullet.speed = 0.7 + random.NextDouble();
                                hitbullet.radian = baseRadian + random.NextDouble() * 30 * Math.PI / 180;
                                hitbullet.SetCollision(EnemyBullets.EnemyBulletNormal.Type.sakurapetal);
                                ObjData.Instance._enemybulletArray.Add(hitbullet);

                                UserControl d = new Sprite.EnemyBullet.SakuraPetal(hitbullet);
                                GameScreen.Instance.Bullets.Children.Add(d);
                            }
                        }

                        // At steps 0, 25, 50 and 75, five larger sakura bullets start at x = -20,
                        // 80, 180, 280 and 380 plus jitter. They start higher, at y = -19, and
                        // move faster, at 2.2 to under 3.2.
                        if (substatus % 25 == 0)
                        {
                            for (int i = -20; i < 420; i += 100)
                            {
                                int randint = random.Next(20);
                                EnemyBullets.EnemyBulletNormal hitbullet = new EnemyBullets.EnemyBulletNormal();
                                hitbullet.position.Y = -19;
                                hitbullet.position.X = i + randint;
                                hitbullet.speed = 2.2 + random.NextDouble();
                                hitbullet.radian = baseRadian + random.NextDouble() * 30 * Math.PI / 180;
                                hitbullet.SetCollision(EnemyBullets.EnemyBulletNormal.Type.sakura);
                                ObjData.Instance._enemybulletArray.Add(hitbullet);

                                // Position is filled in before this sprite is built, because the
                                // Sakura constructor reads it at once to place itself; the sprite
                                // then follows the model through its Moved event.
                                UserControl d = new Sprite.EnemyBullet.Sakura(hitbullet);
                                GameScreen.Instance.Bullets.Children.Add(d);
                            }
                        }
                    }
                    else if (this.substatus < 160)
                    {
                        // 右上から左下へ
                        baseRadian = Math.PI * 100 / 180;

                        // Petals in this half are sparser: three per row, at x = 420, 260 and 100.
                        // Their angle is 100° minus up to 30°, so 70° to 100°.
                        if (substatus % interval == 0)
                        {
                            for (int i = 420; i >= -20; i -= 160)
                            {
                                int randint = random.Next(20);
                                EnemyBullets.EnemyBulletNormal hitbullet = new EnemyBullets.EnemyBulletNormal();
                                hitbullet.position.Y = -5;
                                hitbullet.position.X = i + randint;
                                hitbullet.speed = 0.7 + random.NextDouble();
                                hitbullet.radian = baseRadian - random.NextDouble() * 30 * Math.PI / 180;
                                hitbullet.SetCollision(EnemyBullets.EnemyBulletNormal.Type.sakurapetal);
                                ObjData.Instance._enemybulletArray.Add(hitbullet);

                                UserControl d = new Sprite.EnemyBullet.SakuraPetal(hitbullet);
                                GameScreen.Instance.Bullets.Children.Add(d);
                            }
                        }
                        else if (substatus % interval == interval / 2)
                        {
                            // The offset row here starts at x = 440, 280 and 120.
                            for (int i = 440; i >= -20; i -= 160)
                            {
                                int randint = random.Next(20);
                                EnemyBullets.EnemyBulletNormal hitbullet = new EnemyBullets.EnemyBulletNormal();
                                hitbullet.position.Y = -5;
                                hitbullet.position.X = i + randint;
                                hitbullet.speed = 0.7 + random.NextDouble();
                                hitbullet.radian = baseRadian - random.NextDouble() * 30 * Math.PI / 180;
                                hitbullet.SetCollision(EnemyBullets.EnemyBulletNormal.Type.sakurapetal);
                                ObjData.Instance._enemybulletArray.Add(hitbullet);

                                UserControl d = new Sprite.EnemyBullet.SakuraPetal(hitbullet);
                                GameScreen.Instance.Bullets.Children.Add(d);
                            }
                        }

                        // The large bullets add the spread instead of subtracting it, heading 100°
                        // to under 130°. Six fire per volley at x = -20, 60, 140, 220, 300 and
                        // 380, on steps 100, 125 and 150.
                        if (substatus % 25 == 0)
                        {
                            for (int i = -20; i < 420; i += 80)
                            {
                                int randint = random.Next(20);
                                EnemyBullets.EnemyBulletNormal hitbullet = new EnemyBullets.EnemyBulletNormal();
                                hitbullet.position.Y = -19;
                                hitbullet.position.X = i + randint;
                                hitbullet.speed = 2.2 + random.NextDouble();
                                hitbullet.radian = baseRadian + random.NextDouble() * 30 * Math.PI / 180;
                                hitbullet.SetCollision(EnemyBullets.EnemyBulletNormal.Type.sakura);
                                ObjData.Instance._enemybulletArray.Add(hitbullet);

                                UserControl d = new Sprite.EnemyBullet.Sakura(hitbullet);
                                GameScreen.Instance.Bullets.Children.Add(d);
                            }
                        }
                    }

                    // substatus advances every step whether or not any spawn branch fired;
                    // wrapping at 160 restarts the first pattern.
                    substatus++;
                    if (substatus >= 160)
                        substatus = 0;

                    // Time drops by one per Update only in the Shooting phase, not while moving or
                    // during Gyuin.
                    enemy.Time -= 1;
                    break;
            }
        }
    }
}
