/*
 * A timed spell card in which four walkers circle the stage border and fire volleys toward the
 * stage centre. Update does nothing once IsEnd is set; otherwise it hands the Moving and Gyuin
 * phases to UpdateMoving and Gyuin. In the Shooting phase it counts substatus up each frame,
 * spawns the walkers on the first shooting frame, and fires whenever substatus is a multiple of a
 * period that shrinks over time. Setting IsEnd to true queues every object in ObjData's enemy
 * object list for removal, which takes the walkers away as well.
 */
using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Model.EnemyBullets.Strategy;
using ThreeMinutesShooting.Model.Series01.Others;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01.Others;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    public class Taikyu : SpellCard
    {
        public override string Name { get { return "Guru^2 Pyun^2"; } }

        public override int GetLifeMax()
        {
            return 150;
        }

        public override bool IsEnd
        {
            set
            {
                base.IsEnd = value;
                // Only a true value clears anything; entries are added to the removal list and not
                // deleted here, so the list being looped over is never changed during the loop.
                if (value)
                {
                    foreach (var obj in ObjData.Instance._enemyobjectArray)
                    {
                        ObjData.Instance._enemyobjectArray2remove.Add(obj);
                    }
                }
            }


        }

        public Taikyu(Enemy enemy)
            : base(enemy)
        {
            // Sets the base card's settings: count 30 × 60 = 1800, one start point at the
            // horizontal centre 80 px above the top, and both haveGyuin and isDurable turned on.
            count = 30 * 60;
            startpositions.Add(new System.Windows.Point(GameScreen.Instance.Stage.Width / 2.0, -80));
            haveGyuin = true;
            isDurable = true;
            Substances = ObjData.Instance._substanceArray;
        }

        public override void Update()
        {
            if (IsEnd) return;

            switch (status)
            {
                case Status.Moving: UpdateMoving(); break;
                case Status.Gyuin:
                    {
                        // On the first Gyuin frame only, adds a character-image effect at
                        // ImageStartPoint to the effect list and to the screen.
                        if (substatus == 0)
                        {
                            Effect eff = new Effect(Effect.Type.EnemyCaracterImage);
                            eff.position = ImageStartPoint;
                            var image = new Sprite.Series01.EnemyCharacterImage(eff);
                            ObjData.Instance._effectArray.Add(eff);
                            GameScreen.Instance.AddEffect(image);

                        }
                        Gyuin();
                    }
                    break;
                case Status.Shooting:
                    {
                        int sub;
                        int limit = 0;
                        // The volley period shrinks every 600 frames: 26 below 600, 22 below 1200,
                        // 18 below 1800, then 16, and from 1200 on limit 3 adds the white bullets.
                        // Example: substatus 650 gives 650 % 22 = 12, so no volley, while 660
                        // gives 0, so a volley fires.
                        if (substatus < 20 * 30)
                        {
                            sub = substatus % 26;
                        }
                        else if (substatus < 40 * 30)
                        {
                            sub = substatus % 22;
                        }
                        else if (substatus < 60 * 30)
                        {
                            sub = substatus % 18;
                            limit = 3;
                        }
                        else
                        {
                            sub = substatus % 16;
                            limit = 3;
                        }

                        // Runs once, on the first shooting frame, before the volley that sub 0
                        // also fires on that frame.
                        if (substatus == 0)
                        {
                            // Two start points sit at the bottom-left corner and two at the
                            // top-right; points, types and the even/odd Type choice are matched by
                            // index.
                            var points = new System.Windows.Point[]
                                {
                                    new System.Windows.Point(0,GameScreen.Instance.Stage.Height-4),
                                    new System.Windows.Point(0,GameScreen.Instance.Stage.Height),
                                    new System.Windows.Point(GameScreen.Instance.Stage.Width,0),
                                    new System.Windows.Point(GameScreen.Instance.Stage.Width-5,0),
                                };

                            var types = new Others.CatFoot2.Moving[] {
                                Others.CatFoot2.Moving.left,
                                Others.CatFoot2.Moving.bottom,
                                Others.CatFoot2.Moving.right,
                                Others.CatFoot2.Moving.top
                            };
                            // Traced through CatFoot2.Update at speed 4: walker 0 turns onto the
                            // bottom edge heading right, walker 1 climbs the left edge, walker 2
                            // heads left along the top and walker 3 runs down the right edge.
                            for (int i = 0; i < 4; i++)
                            {
                                var speed = 4;
                                Others.CatFoot2.Type type;
                                if (i % 2 == 0)
                                {
                                    type = Others.CatFoot2.Type.AntiClockwise;
                                }else{
                                    type = Others.CatFoot2.Type.Clockwise;
                                }
                                Others.CatFoot2.Moving typei = types[i];
                                // Every walker gets Substances[0], so the substance list must
                                // already hold an entry.
                                var model = new Others.CatFoot2(Substances[0],type,typei);
                                model.position = points[i];
                                model.speed = speed;
                                var view = new Sprite.Series01.Others.CatFoot(model);
                                GameScreen.Instance.Chars.Children.Add(view);
                                ObjData.Instance._enemyobjectArray.Add(model);
                            }
                        }

                        if (sub == 0)
                        {
                            var center = new System.Windows.Point(
                                GameScreen.Instance.Stage.Width / 2.0,
                                GameScreen.Instance.Stage.Height / 2.0
                                );
                            for (int n = 0; n < 4; n++)
                            {
                                for (int i = 0; i < 3; i++)
                                {

                                    // Reads indices 0 to 3 as the walkers spawned above, so they
                                    // must be the first four entries of the enemy object list.
                                    var en = ObjData.Instance._enemyobjectArray[n];

                                    // The angle from the walker to the stage centre, shared by all
                                    // three bullets of this walker.
                                    double radian = System.Math.Atan2(
                                        center.Y - en.position.Y,
                                        center.X - en.position.X
                                        );
                                    var model2 = new Model.EnemyBullets.BulletWithCommand();
                                    model2.position = en.position;
                                    // Each bullet gets three movement entries in order: a stop of
                                    // 80 frames for walkers 0 and 2 and 40 for walkers 1 and 3, a
                                    // 60-frame acceleration from rest toward the centre, then a
                                    // long phase that starts at speed 1.5.
                                    var mov0 = new EnemyBullets.Strategy.StopStrategy();

                                    if (n == 0 || n == 2) mov0.stopframes = 80;
                                    else mov0.stopframes = 40;
                                    model2.movingdatalist.Add(mov0);
                                    var mov1 = new EnemyBullets.Strategy.AccelerationStrategy();
                                    mov1.accelerationFrames = 60;
                                    mov1.initialSpeed = 0;
                                    mov1.initialRadian = radian;
                                    mov1.acceleration = 0.015;
                                    mov1.accelerationRadian = mov1.initialRadian + 0.09;
                                    model2.movingdatalist.Add(mov1);
                                    var mov2 = new EnemyBullets.Strategy.AccelerationStrategy();
                                    mov2.accelerationFrames = 40000;
                                    mov2.initialSpeed = 1.5;
                                    // The three bullets fan out by 0.24 rad: i = 0 starts at
                                    // radian + 0.24, i = 1 at radian and i = 2 at radian − 0.24.
                                    if (n == 0 || n == 2)
                                    {
                                        mov2.initialRadian = radian - (i - 1) * 0.24;
                                    }
                                    else
                                    {
                                        mov2.initialRadian = radian - (i - 1) * 0.24;
                                    }
                                    mov2.acceleration = 0.005;
                                    mov2.accelerationRadian = mov2.initialRadian + 0.09;
                                    model2.movingdatalist.Add(mov2);
                                    model2.SetCollision(EnemyBulletNormal.Type.komaru);
                                    // By i, walkers 0 and 2 use red, orange and yellow, and
                                    // walkers 1 and 3 use green, blue and violet.
                                    if (n == 0 || n == 2)
                                    {
                                        switch (i)
                                        {
                                            case 0: model2.BulletColors = EnemyBullet.BulletColor.Red; break;
                                            case 1: model2.BulletColors = EnemyBullet.BulletColor.Orange; break;
                                            case 2: model2.BulletColors = EnemyBullet.BulletColor.Yellow; break;
                                        }
                                    }
                                    else
                                    {
                                        switch (i)
                                        {
                                            case 0: model2.BulletColors = EnemyBullet.BulletColor.Green; break;
                                            case 1: model2.BulletColors = EnemyBullet.BulletColor.Blue; break;
                                            case 2: model2.BulletColors = EnemyBullet.BulletColor.Violet; break;
                                        }
                                    }
                                    ObjData.Instance._enemybulletArray.Add(model2);
                                    var view2 = new Sprite.EnemyBullet.Komaru(model2);
                                    GameScreen.Instance.AddBulletUserControl(view2);
                                    // From substatus 1200 on, each i iteration also adds a white
                                    // bullet heading straight for the centre at speed 1, so each
                                    // walker adds three per volley.
                                    if (limit == 3)
                                    {
                                        var en2 = ObjData.Instance._enemyobjectArray[n];

                                        double radian2 = System.Math.Atan2(
                                            center.Y - en2.position.Y,
                                            center.X - en2.position.X
                                            );

                                        var model3 = new Model.EnemyBullets.EnemyBulletNormal();
                                        model3.position = en2.position;
                                        model3.speed = 1;
                                        model3.radian = radian2;
                                        model3.BulletColors = EnemyBullet.BulletColor.White;
                                        model3.SetCollision(EnemyBulletNormal.Type.komaru);
                                        ObjData.Instance._enemybulletArray.Add(model3);
                                        var view3 = new Sprite.EnemyBullet.Komaru(model3);
                                        GameScreen.Instance.AddBulletUserControl(view3);
                                    }
                                }
                            }
                            // One sound per volley, played after all its bullets are added.
                            GameScreen.Instance.PlaySound(GameScreen.SE.EnemyShoot01);
                        }
                        // Every shooting frame takes one from the enemy's Time, whether or not a
                        // volley fired.
                        enemy.Time--;
                        substatus++;
                    }
                    break;
            }
        }
    }
}
