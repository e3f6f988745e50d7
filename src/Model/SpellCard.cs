/*
 * Base for enemy attack patterns, driven by repeated Update calls through a three-phase state held
 * in status and substatus. In Moving, UpdateMoving steps each element of Substances toward its
 * matching start point. Once all have arrived, it goes to Gyuin if haveGyuin is set and otherwise
 * straight to Shooting. Gyuin counts substatus past 180 and then calls BeToShooting, which resets
 * the counter and copies GetLifeMax into the enemy. Each of these transitions resets substatus to
 * 0, so derived cards use it as a step counter within the current phase.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using ThreeMinutesShooting.Model.Series01.SpellCards;

namespace ThreeMinutesShooting.Model
{
    public abstract class SpellCard
    {
        public enum Status { Moving, Gyuin, Shooting };

        public Status status = Status.Moving;
        public int substatus = 0;

        protected Enemy enemy;

        public bool IsDurable { get { return isDurable; } }
        protected bool isDurable = false;

        public int count = 0;

        private bool isEnd;
        public virtual bool IsEnd
        {
            get { return isEnd; }
            set { isEnd = value; }
        }

        public bool haveGyuin = false;

        public abstract int GetLifeMax();

        public virtual string Name
        {
            get { return ""; }
        }

        // 以下は派生クラスで使用可能

        // SpellCard.startpositionsの長さと派生クラスのObjectの数を等しくなければならない。
        protected List<Point> startpositions = new List<Point>();

        public List<EnemyObject> Substances = new List<EnemyObject>();

        public SpellCard(Enemy _enemy)
        {
            this.enemy = _enemy;
            this.isEnd = false;
            this.status = Status.Moving;
            this.substatus = 0;
            // The base constructor runs before the derived constructor body, so derived cards set
            // haveGyuin, count and start positions after this reset.
            this.haveGyuin = false;
        }

        public abstract void Update();

        public virtual uint GetBonus()
        {
            if (!haveGyuin)
                return 0;

            // For example, a GetLifeMax of 1200 gives 12,000,000; a card without a Gyuin phase
            // gives 0.
            return (uint)(GetLifeMax() * 10000);
        }

        public static Point ImageStartPoint
        {
            get
            {
                double stageWidth = GameScreen.Instance.Stage.Width;
                double stageHeight = GameScreen.Instance.Stage.Height;
                // The point 120 units left of the stage's right edge, on its bottom edge; derived
                // cards place the character image effect here.
                return new Point(stageWidth - 120, stageHeight);
            }
        }

        protected bool MoveToStartPosition(int index)
        {
            double dx = this.startpositions[index].X - this.Substances[index].position.X;
            double dy = this.startpositions[index].Y - this.Substances[index].position.Y;
            double speed = 5.0;
            // Within one step of 5 units, the object snaps onto its target and reports arrival.
            // For example, dx 3 and dy 4 is exactly 5 and snaps, while dx 30 and dy 40 moves by
            // (3, 4) and returns false.
            if ((dx * dx + dy * dy) <= speed * speed)
            {
                this.Substances[index].position = this.startpositions[index];
                return true;
            }
            double atan2 = Math.Atan2(dy, dx);
            this.Substances[index].position.X += Math.Cos(atan2) * speed;
            this.Substances[index].position.Y += Math.Sin(atan2) * speed;
            return false;
        }

        protected void UpdateMoving()
        {
            // A local flag that hides the field of the same name; IsEnd is not changed here.
            bool isEnd = true;
            for (int i = 0, max = Substances.Count; i < max; ++i)
            {
                // &= still makes every call, so all substances move each step even after one
                // reports it has not arrived. An empty Substances leaves the flag true, and the
                // phase ends at once.
                isEnd &= MoveToStartPosition(i);
            }

            if (isEnd)
            {
                if (!haveGyuin)
                    BeToShooting();
                else
                {
                    this.status = Status.Gyuin;
                    this.substatus = 0;
                }
            }
        }

        protected void Gyuin()
        {
            // The check comes before the increment, so the switch to Shooting happens on the first
            // call that sees a value above 180.
            if (this.substatus > 180)
            {
                BeToShooting();
                return;
            }

            this.substatus++;

            return;
        }

        protected void BeToShooting()
        {
            this.status = Status.Shooting;
            this.substatus = 0;

            // LifeMax is set only here, so life-based rules in derived cards see the new maximum
            // from the first Shooting step.
            enemy.LifeMax = GetLifeMax();
        }
    }
}
