/*
 * Spell-card attack with count 2400 and life 1600, starting at the stage's horizontal centre at y
 * 180. Update moves through three phases: moving, a "Gyuin" intro that spawns the character image
 * once, and shooting, where substatus works as a frame counter. On the first shooting frame, four
 * CatFoot enemy objects with randomly coloured Cat sprites are created. A 240-frame cycle then
 * fires violet footprint bullets from the feet in turn, aimed shots from Substances[0] and
 * cat-head volleys from every foot. Ending the card queues every shared enemy object for removal.
 */
namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using GameHelper.Normal;
    using ThreeMinutesShooting.Model.EnemyBullets;
    using ThreeMinutesShooting.Sprite.EnemyBullet;
    using ThreeMinutesShooting.Sprite.Effect;
    using ThreeMinutesShooting.Sprite.Series01.Others;

    public class CatScratchClub : SpellCard
    {
        private readonly Point[] posData = new Point[] {
			new Point(-9, -4), new Point(0, -8), new Point(9, -4),
			new Point(0, 9)
		};
        private Color color = Color.FromArgb(0xFF, 0xFF, 0x00, 0x00);
        private Color colorB = Color.FromArgb(0xFF, 0xFF, 0x00, 0x00);
        private Random random;
        /// <summary>
        /// Scratch angle in radians, overwritten before each bullet is aimed.
        /// </summary>
        private double radian;

        public CatScratchClub(Enemy enemy)
            : base(enemy)
        {
            this.count = 2400;

            this.random = new Random();

            this.startpositions.Add(new Point(GameScreen.Instance.Stage.Width / 2, 180));

            this.haveGyuin = true;

            // Shares the global substance list; the aimed shots and volleys use its first entry.
            this.Substances = ObjData.Instance._substanceArray;
        }

        public override string Name
        {
            get { return "CatScratchClub"; }
        }

        public override bool IsEnd
        {
            set
            {
                base.IsEnd = value;
                if (value)
                {
                    // Objects are queued for removal instead of removed here, because removing
                    // from the list inside this foreach would break the enumeration.
                    foreach (EnemyObject p in ObjData.Instance._enemyobjectArray)
                    {
                        ObjData.Instance._enemyobjectArray2remove.Add(p);
                    }
                }
            }
        }

        public override int GetLifeMax()
        {
            return 1600;
        }

        public override void Update()
        {
            if (IsEnd)
            {
                return;
            }

            if (this.status == Status.Moving)
            {
                this.UpdateMoving();
            }
            else if (this.status == Status.Gyuin)
            {
                // True only on the first intro frame, so the character image effect is created
                // once.
                if (this.substatus == 0)
                {
                    var imageEffect = new Effect(Effect.Type.EnemyCaracterImage);
                    imageEffect.position = SpellCard.ImageStartPoint;

                    var effect = new ThreeMinutesShooting.Sprite.Series01.EnemyCharacterImage(imageEffect);

                    ObjData.Instance._effectArray.Add(imageEffect);
                    GameScreen.Instance.AddEffect(effect);
                }

                this.Gyuin();

                // Gyuin may change the status; the counter advances only while the intro
                // continues.
                if (this.status == Status.Gyuin)
                {
                    this.substatus++;
                }
            }
            else
            {
                if (this.status == Status.Shooting)
                {
                    // Position within the 240-frame cycle, e.g. substatus 500 gives frame 20.
                    var frame = this.substatus % 240;

                    if (this.substatus == 0)
                    {
                        // Four feet at 0, 90, 180 and 270 degrees, passed in radians. The switch
                        // below reads them as _enemyobjectArray[0] to [3], so they must be the
                        // first four entries.
                        for (int i = 0; i < 4; i++)
                        {
                            var enemyobj = new ThreeMinutesShooting.Model.Series01.Others.CatFoot(this.Substances[0], i * 90.0 * Math.PI / 180.0);
                            var enemyUiElement = new Cat(enemyobj);
                            enemyUiElement.Color = (Cat.CatColor)GameHelper.Random.Instance.Next(6);

                            GameScreen.Instance.Chars.Children.Add(enemyUiElement);
                            ObjData.Instance._enemyobjectArray.Add(enemyobj);
                        }
                    }

                    {
                        EnemyObject source = null;

                        // Every 20 frames a different foot fires: foot 3 at 0, 80 and 160; foot 0
                        // at 20, 100 and 180; foot 1 at 40, 120 and 200; foot 2 at 60, 140 and
                        // 220. Each foot fires every 80 frames, and all other frames leave source
                        // null.
                        switch (frame)
                        {
                            case 20:
                            case 100:
                            case 180:
                                source = ObjData.Instance._enemyobjectArray[0];
                                break;
                            case 40:
                            case 120:
                            case 200:
                                source = ObjData.Instance._enemyobjectArray[1];
                                break;
                            case 60:
                            case 140:
                            case 220:
                                source = ObjData.Instance._enemyobjectArray[2];
                                break;
                            case 0:
                            case 80:
                            case 160:
                                source = ObjData.Instance._enemyobjectArray[3];
                                break;
                        }

                        if (source != null)
                        {
                            // Atan2 of the offset from the foot to the player aims straight at the
                            // player's current position.
                            this.radian = Math.Atan2(ObjData.Instance._player.position.Y - source.position.Y, ObjData.Instance._player.position.X - source.position.X);

                            EnemyBulletNormal bullet = new EnemyBulletNormal();
                            bullet.position.Y = source.position.Y;
                            bullet.position.X = source.position.X;
                            bullet.speed = 2.5;
                            bullet.radian = this.radian;
                            bullet.BulletColors = EnemyBullet.BulletColor.Violet;
                            bullet.SetCollision(EnemyBulletNormal.Type.maru);
                            ObjData.Instance._enemybulletArray.Add(bullet);

                            {
                                // 足跡
                                CatFoot bulletdrawObj = new CatFoot(bullet);
                                // One of six colours, chosen at random for each footprint.
                                bulletdrawObj.Color = (CatFoot.CatColor)GameHelper.Random.Instance.Next(6);

                                GameScreen.Instance.Bullets.Children.Add(bulletdrawObj);
                            }
                        }
                        // Every 40 frames Substances[0] also fires an aimed large bullet at speed
                        // 2.9. These frames are also foot-shot frames, so both fire together.
                        if (frame % 40 == 0)
                        {
                            this.radian = Math.Atan2(ObjData.Instance._player.position.Y - this.Substances[0].position.Y, ObjData.Instance._player.position.X - this.Substances[0].position.X);
                            var bullet = new EnemyBulletNormal();
                            bullet.position = this.Substances[0].position;
                            bullet.speed = 2.9;
                            bullet.radian = this.radian;
                            bullet.SetCollision(EnemyBulletNormal.Type.omaru);
                            ObjData.Instance._enemybulletArray.Add(bullet);

                            {
                                UIElement drawObj = new Omaru(bullet);
                                GameScreen.Instance.AddBulletUserControl(drawObj);
                                Effect effect = new Effect(Effect.Type.BulletBorn);
                                effect.position = bullet.position;
                                drawObj = new BulletBorn(effect);
                                ObjData.Instance._effectArray.Add(effect);
                                GameScreen.Instance.AddEffect(drawObj);
                            }
                        }
                        // カットショット
                        else if ((frame % 40 == 39) || (frame % 40 == 19))
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                for (int j = 0; j < 5; j++)
                                {
                                    for (int k = 0; k < 2; k++)
                                    {
                                        source = ObjData.Instance._enemyobjectArray[i];
                                        this.radian = Math.Atan2(this.Substances[0].position.Y - source.position.Y, this.Substances[0].position.X - source.position.X);

                                        var bullet = new EnemyBulletNormal();
                                        bullet.position = source.position;
                                        // Speeds 2.4, 2.61, 2.82, 3.03 and 3.24.
                                        bullet.speed = 2.4 + (j * 0.21);
                                        // Offsets of -0.6 and -0.4 radians, so both lanes lie to
                                        // one side of the direct line to Substances[0].
                                        bullet.radian = this.radian + (k * 0.2) - 0.6;
                                        bullet.SetCollision(EnemyBulletNormal.Type.cathead);
                                        ObjData.Instance._enemybulletArray.Add(bullet);

                                        {
                                            UIElement drawObj = new CatFace(bullet);
                                            GameScreen.Instance.AddBulletUserControl(drawObj);
                                            Effect effect = new Effect(Effect.Type.BulletBorn);
                                            effect.position = bullet.position;
                                            drawObj = new BulletBorn(effect);
                                            ObjData.Instance._effectArray.Add(effect);
                                            GameScreen.Instance.AddEffect(drawObj);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The enemy's Time drops by one on each shooting frame.
                    this.enemy.Time -= 1;
                    // The counter advances only if the status is still Shooting.
                    if (this.status == Status.Shooting)
                    {
                        this.substatus++;
                    }
                }
            }
        }
    }
}
