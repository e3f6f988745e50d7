/*
 * Runs a spell card whose shooting phase fires volleys of bullets from fixed point layouts on a
 * repeating tick schedule. Each bullet is aimed straight away from the first entry of the shared
 * substance array, with a speed that grows with its distance from that entry. Update is called
 * once per tick and branches on the inherited status. It always advances the inherited substatus
 * counter, which in Shooting picks both the active volley and the slice of its points to spawn.
 * MakeBullets builds each bullet model, adds it to the shared enemy bullet list and puts a
 * matching sprite on the game screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;


using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.Series01;
using ThreeMinutesShooting.Sprite.EnemyBullet;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    public partial class Moe2Kyun : SpellCard
    {
        /// <summary>
        /// Offset added to every point of the volley with the same index in Start; the layout
        /// points below are relative to it.
        /// </summary>
        private static Point[] IndexPositions =
          {
              new Point(50, 0),
              new Point(-50, -40),
              new Point(100, +40),
              new Point(50, -180)
          };

        /// <summary>
        /// 56 points in 7 columns 20 apart and 8 rows 40 apart, listed row by row. With 7 slices
        /// each tick spawns 8 points, so slice 0 is the whole top row plus the first point of the
        /// second row.
        /// </summary>
        private static Point[] BulletData01 =
        {
            new Point( 0,0 ) ,
            new Point( 20, 0 ),
            new Point( 40 , 0 ),
            new Point( 60 , 0 ),
            new Point( 80 , 0 ),
            new Point( 100 , 0 ),
            new Point( 120 , 0 ),

            new Point( 0 , 40 ),
            new Point( 20 , 40 ),
            new Point( 40 , 40 ),
            new Point( 60 , 40 ),
            new Point( 80 , 40 ),
            new Point( 100 , 40 ),
            new Point( 120 , 40  ),

            new Point( 0 , 80 ),
            new Point( 20 , 80 ) ,
            new Point( 40 , 80 ),
            new Point( 60 , 80 ),
            new Point( 80 , 80 ),
            new Point( 100 , 80 ),
            new Point( 120 , 80 ),

            new Point( 0 , 120 ),
            new Point( 20 , 120 ),
            new Point( 40 , 120 ),
            new Point( 60 , 120 ),
            new Point( 80 , 120 ),
            new Point( 100 , 120 ),
            new Point( 120 , 120 ),

            new Point( 0 , 160 ),
            new Point( 20 , 160 ),
            new Point( 40 , 160 ),
            new Point( 60 , 160 ),
            new Point( 80 , 160 ),
            new Point( 100 , 160 ),
            new Point( 120 , 160 ),

            new Point( 0 , 200 ),
            new Point( 20 , 200 ),
            new Point( 40 , 200 ),
            new Point( 60 , 200 ),
            new Point( 80 , 200 ),
            new Point( 100 , 200 ),
            new Point( 120 , 200 ),

            new Point( 0 , 240 ),
            new Point( 20 , 240 ),
            new Point( 40 , 240 ),
            new Point( 60 , 240 ),
            new Point( 80 , 240 ),
            new Point( 100 , 240 ),
            new Point( 120 , 240 ),

            new Point( 0 , 280 ),
            new Point( 20 , 280 ),
            new Point( 40 , 280 ),
            new Point( 60 , 280 ),
            new Point( 80 , 280 ),
            new Point( 100 , 280 ),
            new Point( 120 , 280 )
        };



        /// <summary>
        /// 17 points, so the 7 slices are uneven: slice 0 covers indices 0 to 1 (17*1/7 = 2) and
        /// slice 6 covers indices 14 to 16.
        /// </summary>
        private static Point[] BulletData02 =
        {
            new Point( 0,0 ),
            new Point( 20 , 0 ),
            new Point( 40 , 0 ),
            new Point( 60 , 0 ),
            new Point( 80 , 0 ),
            new Point( 100 , 0 ),
            new Point( 120 , 0 ),

            new Point( 0 , 100),
            new Point( 100 , 100 ),

            new Point( 0 , 200 ),
            new Point( 20 , 200 ),
            new Point( 40 , 200 ),
            new Point( 60 , 200 ),
            new Point( 80 , 200 ),
            new Point( 100 , 200 ),
            new Point( 120 , 200)
        };

        /// <summary>
        /// 9 points, so slices hold 1 or 2 points: slice 3 covers indices 3 to 4 (36/7 = 5) and
        /// slice 6 covers indices 7 to 8.
        /// </summary>
        private static Point[] BulletData03 =
        {
            new Point( 0,0 ),
            new Point( 0,50 ),
            new Point( 0,150 ),
            new Point( 0,200 ),
            new Point( 50,50 ),
            new Point( 50,150 ),
            new Point( 100,0 ),
            new Point( 100,100 ),
            new Point( 100,200 )
        };

        /// <summary>
        /// 8 points give one point per slice, except slice 6, which runs from 6*8/7 = 6 to 8 and
        /// spawns two.
        /// </summary>
        private static Point[] BulletData04 =
        {
            new Point( 0,0 ),
            new Point( 50,0 ),
            new Point( 100,0 ),
            new Point( 0,100 ),
            new Point( 100,100 ),
            new Point( 0,200 ),
            new Point( 50,200 ),
            new Point( 100,200 ),
        };

        /// <summary>
        /// Negative X values place some points left of the volley offset.
        /// </summary>
        private static Point[] BulletData05 =
        {
            new Point( 0,0 ),
            new Point( 50,0 ),
            new Point( 100,0 ),
            new Point( 150,0 ),
            new Point( 200,0 ),
            new Point( 0,80 ),
            new Point( -15,180 ),
            new Point( -5,200 ),
            new Point( 15,180 ),
            new Point( 35,200 ),
            new Point( 55,180 ),
            new Point( 85,200 ),
            new Point( 105,180 ),
            new Point( 125,200 ),
            new Point( 145,180 ),
            new Point( 165,200 ),
            new Point( 185,180 ),
            new Point( 205,200 ),
        };

        /// <summary>
        /// Only 6 points for 7 slices, so slice 0 runs from 0 to 6/7 = 0 and spawns nothing on the
        /// first tick of its window.
        /// </summary>
        private static Point[] BulletData06 =
        {
            new Point( 0,50 ),
            new Point( 50,50 ),
            new Point( 100,50 ),
            new Point( 0,150 ),
            new Point( 50,150 ),
            new Point( 100,150 ),
        };


        private static Point[] BulletData07 =
        {
            new Point( 0,0 ),
            new Point( 20,0 ),
            new Point( 40,0 ),
            new Point( 60,0 ),
            new Point( 80,0 ),
            new Point( 100,0 ),
            new Point( 120,0 ),
            new Point( 0,100 ),
            new Point( 20,100 ),
            new Point( 40,100 ),
            new Point( 60,100 ),
            new Point( 80,100 ),
            new Point( 100,100 ),
            new Point( 120,100 ),
            new Point( 0,200 ),
            new Point( 20,200 ),
            new Point( 40,200 ),
            new Point( 60,200 ),
            new Point( 80,200 ),
            new Point( 100,200 ),
            new Point( 120,200 )
        };

        private static Point[] BulletData08 =
        {
            new Point( 0,0 ),
            new Point( 40,0 ),
            new Point( 80,0 ),
            new Point( 120,0 ),
            new Point( 0,80 ),
            new Point( 40,80 ),
            new Point( 80,80 ),
            new Point( 120,80 ),
            new Point( 0,160 ),
            new Point( 40,160 ),
            new Point( 80,160 ),
            new Point( 120,160 ),
            new Point( 0,240 ),
            new Point( 40,240 ),
            new Point( 80,240 ),
            new Point( 120,240 ),
        };


        /// <summary>
        /// Also 6 points, so the first tick of its window spawns nothing.
        /// </summary>
        private static Point[] BulletData09 =
        {
            new Point( 0,100 ),
            new Point( 20,100 ),
            new Point( 40,100 ),
            new Point( 60,100 ),
            new Point( 80,100 ),
            new Point( 100,100 ),
        };

        /// <summary>
        /// Order in this list, not position, sets which tick each point spawns on.
        /// </summary>
        private static Point[] BulletData10 =
        {
            new Point( 20,0 ),
            new Point( 90,0 ),
            new Point( 0,40 ),
            new Point( 30,50 ),
            new Point( 130,50 ),
            new Point( 70,100 ),
            new Point( 10,50 ),
            new Point( 50,40 ),
            new Point( 80,50 ),
            new Point( 20,150 ),
            new Point( 90,150 ),
            new Point( 0,190 ),
            new Point( 30,200 ),
            new Point( 130,200 ),
            new Point( 70,250 ),
            new Point( 10,200 ),
            new Point( 50,190 ),
            new Point( 80,200 )
        };

        private static Point[] BulletData11 =
        {
            new Point( 0,0 ),
            new Point( 100,0 ),
            new Point( 0,100 ),
            new Point( 100,100 ),
            new Point( 0,200 ),
            new Point( 100,200 ),
            new Point( 20,80 ),
            new Point( 20,180 ),
            new Point( 80,80 ),
            new Point( 80,180 )
        };

        /// <summary>
        /// 28 points listed column by column: 4 columns 40 apart and 7 rows 40 apart. Each slice
        /// holds exactly 4 points, so slice 0 is the top four of the left column.
        /// </summary>
        private static Point[] BulletData12 =
        {
            new Point( 0,0 ),
            new Point( 0,40 ),
            new Point( 0,80 ),
            new Point( 0,120 ),
            new Point( 0,160 ),
            new Point( 0,200 ),
            new Point( 0,240 ),
            new Point( 40,0 ),
            new Point( 40,40 ),
            new Point( 40,80 ),
            new Point( 40,120 ),
            new Point( 40,160 ),
            new Point( 40,200 ),
            new Point( 40,240 ),
            new Point( 80,0 ),
            new Point( 80,40 ),
            new Point( 80,80 ),
            new Point( 80,120 ),
            new Point( 80,160 ),
            new Point( 80,200 ),
            new Point( 80,240 ),
            new Point( 120,0 ),
            new Point( 120,40 ),
            new Point( 120,80 ),
            new Point( 120,120 ),
            new Point( 120,160 ),
            new Point( 120,200 ),
            new Point( 120,240 ),

        };

        public override string Name { get { return "Moe^2Kyun"; } }
        public override int GetLifeMax()
        {
            return 1000;
        }

        /// <summary>
        /// Factor multiplied by each bullet's distance from the aim point. For example, a point 100
        /// units away with 0.06 gets speed 6.
        /// </summary>
        double[] Speeds = new double[]
        { 
            0.06,
            0.06,
            0.06,
            0.05,
            0.06,
            0.06,
            0.06,
            0.06,
            0.08,
            0.06,
            0.08,
            0.06
        };

        /// <summary>
        /// Chooses only the sprite class per volley; MakeBullets gives every bullet the maru
        /// collision whatever is chosen here.
        /// </summary>
        BulletType[] BulletTypes = new BulletType[]
        {
                //1
            BulletType.maru_normal,

                //40
            BulletType.maru_normal,

                //90
            BulletType.maru_normal,

                //130
            BulletType.maru_normal,

                //180
            BulletType.heart_normal,

                //240
            BulletType.maru_normal,
            //270
            BulletType.maru_normal,

            //300

            BulletType.maru_normal,

            //330
            BulletType.heart_normal,

            //360

            BulletType.heart_normal,

            //390
            BulletType.heart_normal,

            //420

            BulletType.heart_normal

        };


        /// <summary>
        /// First substatus tick of each volley window. A window lasts max (7) ticks, so entry 10
        /// fires on ticks 10 to 16. Entries rise in steps of at least 30, so windows never overlap.
        /// </summary>
        int[] Start = new int[]
        {
            10,
            40,
            90,
            130,
            180,
            240,
            270,
            300,
            330,
            360,
            390,
            420,
        };

        /// <summary>
        /// Position i pairs with Start[i], so this order, not the field names, decides when each
        /// layout fires.
        /// </summary>
        Point[][] bulletdatas = new Point[][]
        {
            BulletData01,
            BulletData02,
            BulletData03,
            BulletData04,
            BulletData05,
            BulletData06,
            BulletData08,
            BulletData10,
            BulletData07,
            BulletData12,
            BulletData09,
            BulletData11
        };



        public Moe2Kyun(Enemy enemy)
            : base(enemy)
        {
            count = 2400;

            // One start position, centred horizontally on the stage and 150 units down.
            startpositions.Add(new Point( GameScreen.Instance.Stage.Width / 2, 150 ));
            haveGyuin = false;



            // Keeps the shared substance array. MakeBullets reads its entry 0 for every bullet, so
            // the array needs at least one item once shooting begins.
            Substances = ObjData.Instance._substanceArray;
        }

        /// <summary>
        /// Spawns the slice numbered substatus out of max slices of pointArray; a substatus at or
        /// above max spawns nothing. The integer boundaries line up from one slice to the next, so
        /// slices 0 to max-1 together cover every point exactly once.
        /// </summary>
        private void MakeBullets(Point[] pointArray, int substatus, Point index, int max, BulletType type, double speed)
        {
            int start = 0;
            int last = 0;

            if (substatus < max)
            {
                // Example: 56 points, max 7 and substatus 2 give start 112/7 = 16 and last 168/7 =
                // 24.
                start = substatus * pointArray.Length / max;
                last = (substatus + 1) * pointArray.Length / max;

                for (int i = start; i < last; i++)
                {
                    Point p = pointArray[i];
                    EnemyBulletNormal bullet = new EnemyBulletNormal();
                    bullet.position.X = p.X + index.X;
                    bullet.position.Y = p.Y + index.Y;


                    //D計算
                    double da = (bullet.position.Y ) - Substances[0].position.Y;
                    // da and db are the Y and X offsets from substance 0 to the bullet. Atan2(da,
                    // db) below therefore points directly away from that substance.
                    double db = (bullet.position.X) - Substances[0].position.X;
                    double dc = (da * da) + (db * db);
                    // Speed is distance times the factor, so points farther from the aim point are
                    // faster.
                    bullet.speed = Math.Sqrt(dc) * speed;

                    // Points too close to the aim point are skipped entirely, with no model and no
                    // sprite. At factor 0.06 that means closer than about 0.17 units.
                    if (bullet.speed >= 0.01)
                    {
                        bullet.radian = Math.Atan2(da, db);
                        // Every bullet gets the maru collision shape, heart sprites included.
                        bullet.SetCollision(EnemyBulletNormal.Type.maru);

                        // The model joins the shared list before its sprite is built, and the
                        // sprite wraps the same bullet object.
                        ObjData.Instance._enemybulletArray.Add(bullet);

                        UserControl usercontrol;

                        switch (type)
                        {
                            // Any unlisted BulletType falls through to the Maru sprite, so every
                            // spawned bullet gets a sprite.
                            default:
                            case BulletType.maru_normal:
                                usercontrol = new Maru(bullet);
                                break;
                            case BulletType.heart_normal:
                                usercontrol = new HeartNormal(bullet);
                                break;
                        }

                        // A disabled WPF control takes no mouse or keyboard input.
                        usercontrol.IsEnabled = false;
                        GameScreen.Instance.AddBulletUserControl(usercontrol);
                    }
                }
            }
        }



        /// <summary>
        /// Runs once per tick. Whatever the status, it finishes by decrementing enemy.Time and
        /// incrementing substatus, so substatus counts ticks.
        /// </summary>
        public override void Update()
        {
            switch (status)
            {
                case Status.Moving:
                    UpdateMoving();
                    break;
                case Status.Gyuin:
                    // The character image effect is built only when substatus is 0, so later Gyuin
                    // ticks add no further images.
                    if (substatus == 0)
                    {
                        //描画
                        Effect effect = new Effect(Effect.Type.EnemyCaracterImage);
                        // The effect model goes into the shared effect list, and its image control
                        // is handed to the screen.
                        effect.position = ImageStartPoint;
                        UserControl image = new EnemyCharacterImage(effect);
                        ObjData.Instance._effectArray.Add(effect);
                        GameScreen.Instance.AddEffect(image);
                    }
                    Gyuin();
                    break;
                case Status.Shooting:
                    {
                        // Each volley spreads over this many ticks, and this value is also the
                        // slice count passed to MakeBullets.
                        int max = 7;

                        for (int i = 0; i < Start.GetLength(0); i++)
                        {
                            // Inclusive window from Start[i] to Start[i]+6. The subtraction in the
                            // call turns the tick into slice number 0 to 6.
                            if (substatus >= Start[i] && substatus <= Start[i] + max - 1)
                            {
                                MakeBullets(bulletdatas[i], substatus - Start[i], IndexPositions[i], max, BulletTypes[i], Speeds[i]);
                                // Stops at the first matching window, so at most one volley spawns
                                // per tick.
                                break;
                            }
                        }

                        // Setting substatus to 0 here, plus the increment at the end of Update,
                        // makes the next tick 1 and restarts the schedule. The first window starts
                        // at 10, so skipping tick 0 loses nothing.
                        if (substatus == 630)
                        {
                            substatus = 0;
                        }
                    }

                    break;
            }

            // Runs on every tick in every status, including Moving and Gyuin.
            enemy.Time--;
            substatus++;
        }
    }
}
