/*
 * A spell card that fires a five-way aimed fan four times in every 200-frame shooting cycle, from
 * the first entry of ObjData.Instance._substanceArray. Update is a state machine over Moving,
 * Gyuin and Shooting, and substatus is the frame counter it advances in the Gyuin and Shooting
 * states. enemy.Time drops by one on each shooting frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;
using ThreeMinutesShooting.Sprite.Effect;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    public class FiveWay : SpellCard
    {
        /// <summary>
        /// PI / 15 puts 12 degrees between neighbouring bullets.
        /// </summary>
        private const double anglebullets = Math.PI / 15;

        public override string Name
        {
            get { return "nameless"; }
        }

        Random random;
        public override int GetLifeMax()
        {
            return 1000;
        }

        double radian = Math.PI / 2;

        int moveFlag = 1;

        public FiveWay(Enemy enemy)
            : base(enemy)
        {
            count = 40 * 60;
            Point startposition;
            startposition = new Point();
            startposition.X = GameScreen.Instance.Stage.Width / 2;
            startposition.Y = 150;
            startpositions.Add(startposition);
            haveGyuin = false;
            Substances = ObjData.Instance._substanceArray;
            random = new Random();
        }

        public override void Update()
        {
            if (status == SpellCard.Status.Moving)
            {
                UpdateMoving();

            }
            else if (status == SpellCard.Status.Gyuin)
            {
                // The character image effect is created only on the first Gyuin frame.
                if (substatus == 0)
                {
                    Effect effect = new Effect(Effect.Type.EnemyCaracterImage);
                    effect.position = SpellCard.ImageStartPoint;
                    UserControl view = new EnemyCharacterImage(effect);
                    ObjData.Instance._effectArray.Add(effect);
                    GameScreen.Instance.AddEffect(view);
                }
                Gyuin();

                // The counter advances only while the state is still Gyuin; if Gyuin() has changed
                // the state, the counter is left as it is for the next state.
                if (status == SpellCard.Status.Gyuin)
                {
                    substatus++;
                }
            }
            else if (status == SpellCard.Status.Shooting)
            {
                int frame = substatus % 200;
                if (frame == 0)
                {
                    // The card re-aims at the player once per cycle, at frame 0, and the four
                    // volleys of that cycle share this direction.
                    radian = Math.Atan2(ObjData.Instance._player.position.Y - Substances[0].position.Y, ObjData.Instance._player.position.X - Substances[0].position.X);
                }

                // Volleys fire at frames 0, 50, 100 and 150; frames 160 to 199 stay silent.
                if (frame % 50 == 0 && frame < 160)
                {
                    //ぼーん
                    {
                        UserControl view;
                        Effect effect = new Effect(Effect.Type.BulletBorn);
                        effect.position = Substances[0].position;
                        view = new BulletBorn(effect);
                        ObjData.Instance._effectArray.Add(effect);
                        GameScreen.Instance.AddEffect(view);
                        GameScreen.Instance.PlaySound(GameScreen.SE.EnemyShoot01);
                    }

                    for (int i = 0; i < 5; i++)
                    {
                        EnemyBulletNormal bullet = new EnemyBulletNormal();
                        // Point is a struct, so each bullet takes a copy and moves apart from the
                        // enemy.
                        bullet.position = Substances[0].position;
                        bullet.speed = 3;
                        // (i - 2) runs from -2 to 2, giving -24, -12, 0, 12 and 24 degrees around
                        // the aim.
                        bullet.radian = radian + (i-2)*anglebullets;
                        bullet.SetCollision(EnemyBulletNormal.Type.maru);
                        ObjData.Instance._enemybulletArray.Add(bullet);
                        UserControl view = new Maru(bullet);
                        GameScreen.Instance.AddBulletUserControl(view);
                    }
                }

                enemy.Time = enemy.Time - 1;

                if (status == SpellCard.Status.Shooting)
                {
                    substatus++;
                }
            }
        }

    }
}
