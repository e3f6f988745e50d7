/*
 * Holds the common state of a game object as public fields and lets its views follow it: sprites
 * such as Grazing and CatFace subscribe to Moved and redraw when a subclass calls OnMoved. Update
 * is empty here, for subclasses to override.
 */
using System;
using System.Windows;

namespace ThreeMinutesShooting.Model
{
    /// <summary>
    /// ゲーム内の物体の基底クラス
    /// </summary>
    public class Object
    {
        public Point position;
        public Point lastposition;
        public Vector vector = new Vector();
        public double speed;
        public double radian;

        /// <summary>
        /// この物体を表示するスプライト
        /// </summary>
        public UIElement uielement;

        public event EventHandler Moved;

        protected void OnMoved(object sender)
        {
            if (Moved != null)
            {
                Moved(sender, EventArgs.Empty);
            }
        }

        public virtual void Update()
        {
        }
    }
}
