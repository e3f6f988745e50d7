/*
 * A cherry-petal bullet sprite that follows its model. It rotates to the bullet's heading and
 * cycles through four images over a 30-step loop, advancing one step per Moved event. A random
 * start point keeps petals created together from animating in step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ThreeMinutesShooting.Model.EnemyBullets;
using GameHelper;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class SakuraPetal : UserControl
    {
        /// <summary>
        /// These values are overwritten in the constructor from the control's actual size.
        /// </summary>
        private double drawPosY = -2;
        private double drawPosX = -2;

        /// <summary>
        /// Animation counter. It is taken modulo 30 to pick the visible image.
        /// </summary>
        private int substatus;
        private double lastAtan2;
        
        private Model.EnemyBullets.EnemyBulletNormal _model;

        private TransformGroup tg = new TransformGroup();
        private TranslateTransform tt = new TranslateTransform();
        private RotateTransform rt = new RotateTransform();
        
        public SakuraPetal(Model.EnemyBullets.EnemyBulletNormal model)
        {
            InitializeComponent();

            _model = model;
            _model.Moved += _model_moved;
            _model.uielement = this;

            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, (double)0);
            // A random phase, so petals spawned together do not flip images in unison.
            substatus = GameHelper.Random.Instance.Next(30);
            // Outside atan2's range, so the first SetProperty always sets the rotation.
            lastAtan2 = -1000;

            drawPosY = -0.5 * this.Height;
            drawPosX = -0.5 * this.Width;

            tg.Children.Add(rt);
            tg.Children.Add(tt);
            this.RenderTransform = tg;
            SetProperty();
        }

        private void _model_moved(object sender, EventArgs args)
        {
            substatus++;
            SetProperty();
        }

        private void SetProperty()
        {
            double atan2 = Math.Atan2(_model.vector.y, _model.vector.x);

            if (lastAtan2 != atan2)
            {
                // Heading in degrees plus 90°. For example, a bullet moving right (atan2 = 0) is
                // drawn at 90°.
                rt.Angle = atan2 * 180 / Math.PI + 90;
                rt.CenterX = -this.drawPosX;
                rt.CenterY = -this.drawPosY;
                lastAtan2 = atan2;
            }

            // The 30-step cycle is split into 7, 8, 9 and 6 steps. For example, substatus 37 gives
            // n = 7, which shows Image02.
            var n = substatus % 30;
            if (n < 7){
                // Each branch hides only the image before it in the cycle, so correct display
                // depends on n stepping through the cycle in order.
                this.Image04.Visibility = System.Windows.Visibility.Collapsed;
                this.Image01.Visibility = System.Windows.Visibility.Visible;
            }
            else if (n < 15)
            {
                this.Image01.Visibility = System.Windows.Visibility.Collapsed;
                this.Image02.Visibility = System.Windows.Visibility.Visible;
            }
            else if (n < 24)
            {
                this.Image02.Visibility = System.Windows.Visibility.Collapsed;
                this.Image03.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.Image03.Visibility = System.Windows.Visibility.Collapsed;
                this.Image04.Visibility = System.Windows.Visibility.Visible;
            }

            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }

    }
}
