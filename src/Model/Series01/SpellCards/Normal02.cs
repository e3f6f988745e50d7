/*
 * Once the boss is in place, this spell card fires a burst every 60 frames. Update only moves the
 * boss while the status is Moving. In Shooting, substatus counts shooting frames: the aim is taken
 * at the start of each 60-frame cycle and kept for the whole burst, and every shooting frame takes
 * one from the enemy's Time.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.EnemyBullet;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    /// <summary>
    /// 自機狙いのお札を三連で撃つ通常攻撃
    /// </summary>
    public class Normal02 : SpellCard
    {
        /// <summary>
        /// π/15 is 12 degrees, so with i - 3 running from -3 to 3 the seven bullets fan from 36
        /// degrees left of the aim to 36 right.
        /// </summary>
        private const double anglebullets = Math.PI / 15;

        public override string Name
        {
            get { return "nameless"; }
        }

        public override int GetLifeMax()
        {
            return 1000;
        }

        double radian = Math.PI / 2;

        public Normal02(Enemy enemy)
            : base(enemy)
        {
            // 2400 frames; the game tests see this card's time shown as 40.
            count = 40 * 60;
            startpositions.Add(new Point(GameScreen.Instance.Stage.Width / 2, 120));
            haveGyuin = false;
            Substances = ObjData.Instance._substanceArray;
        }

        public override void Update()
        {
            if (status == SpellCard.Status.Moving)
            {
                UpdateMoving();
            }
            else if (status == SpellCard.Status.Shooting)
            {
                // The position in the current 60-frame cycle: substatus 125 gives frame 5.
                int frame = substatus % 60;
                if (frame == 0)
                {
                    // Atan2(dy, dx) gives the angle from the boss (Substances[0]) to the player,
                    // measured in screen coordinates where y grows downward.
                    radian = Math.Atan2(ObjData.Instance._player.position.Y - Substances[0].position.Y, ObjData.Instance._player.position.X - Substances[0].position.X);
                }

                // True on frames 0, 6 and 12 only, so three volleys of seven, 21 bullets a cycle,
                // all on the angle taken at frame 0; frames 18 to 59 fire nothing.
                if (frame % 6 == 0 && frame < 18)
                {
                    GameScreen.Instance.PlaySound(GameScreen.SE.EnemyShoot01);
                    for (int i = 0; i < 7; i++)
                    {
                        EnemyBulletNormal bullet = new EnemyBulletNormal();
                        bullet.position = Substances[0].position;
                        bullet.speed = 3.5;
                        bullet.radian = radian + (i - 3) * anglebullets;
                        bullet.SetCollision(EnemyBulletNormal.Type.fuda);
                        ObjData.Instance._enemybulletArray.Add(bullet);
                        UserControl view = new Fuda(bullet);
                        GameScreen.Instance.AddBulletUserControl(view);
                    }
                }

                // Taken once for every shooting frame, whether or not it fired.
                enemy.Time = enemy.Time - 1;

                if (status == SpellCard.Status.Shooting)
                {
                    substatus++;
                }
            }
        }
    }
}
