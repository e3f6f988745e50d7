/*
 * Moves an enemy object around the stage border. Each frame it steps speed pixels along the edge
 * named by _moving. When a step leaves the stage, it clamps to that edge and switches _moving to
 * it. The direction factor sets which way each edge is walked, so Clockwise circles clockwise on
 * the Y-down screen and AntiClockwise goes the other way.
 */
using System;

namespace ThreeMinutesShooting.Model.Series01.Others
{
    public class CatFoot2 : EnemyObject
    {


        private System.Windows.Point Center;

        private Moving _moving;

        public enum Moving { top, left, right, bottom }

        private EnemyObject _enemy;




        public enum Type { Clockwise, AntiClockwise }

        private Type _type;


        public CatFoot2(EnemyObject enemy, Type type, Moving moving)
            : base()
        {
            _type = type;
            _enemy = enemy;
            _moving = moving;
        }

        public override void Update()
        {
            double direction = 0;
            switch (_type)
            {
                case Type.AntiClockwise: direction = -1; break;
                case Type.Clockwise: direction = 1; break;
            }

            switch (_moving)
            {
                case Moving.top:
                    vector.y = 0;
                    vector.x = speed * direction; break;
                case Moving.bottom:
                    vector.y = 0;
                    vector.x = -speed * direction; break;
                case Moving.left:
                    vector.y = -speed * direction;
                    vector.x = 0; break;
                case Moving.right:
                    vector.y = speed * direction;
                    vector.x = 0; break;
            }

            position.X += vector.x;
            position.Y += vector.y;

            // The X clamp runs before the Y clamp, so at a corner the Y edge sets the new
            // direction. Example, Clockwise along the top: x grows until it passes Width − 1,
            // _moving becomes right, and the walker then moves down.
            if (position.X < 0)
            {
                position.X = 0;
                _moving = Moving.left;
            }
            else if (position.X > GameScreen.Instance.Stage.Width - 1)
            {
                position.X = GameScreen.Instance.Stage.Width - 1;
                _moving = Moving.right;
            }

            if (position.Y < 0)
            {
                position.Y = 0;
                _moving = Moving.top;
            }
            else if (position.Y > GameScreen.Instance.Stage.Height - 1)
            {
                position.Y = GameScreen.Instance.Stage.Height - 1;
                _moving = Moving.bottom;
            }



            OnMoved(this);


        }
    }
}
