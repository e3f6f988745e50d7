/*
 * Sprite for an EnemyBulletNormal that turns its shape along the bullet's direction of travel and
 * moves it to the bullet's position. Canvas.Left/Top stay at zero, and all placement comes from a
 * render transform group that rotates first and translates second. Each Moved event from the model
 * reruns SetLooks, which recomputes the rotation only when the direction changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ThreeMinutesShooting.Model.EnemyBullets;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class Fuda : UserControl
    {
        /// <summary>
        /// -1000 lies outside Atan2's range of -π to π, so the first SetLooks always sets the
        /// rotation.
        /// </summary>
        double lastAtan2 = -1000;
        EnemyBulletNormal _model ;

        double drawPosY;
        double drawPosX;

        RotateTransform rt = new RotateTransform();
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        public Fuda(EnemyBulletNormal model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);

            _model.uielement = this;

            lastAtan2 = -1000;

            Bullet.Stroke = new SolidColorBrush(Color.FromArgb(255,240,240,15));
            
            drawPosY = -0.5*this.Height;
            drawPosX= -0.5 * this.Width;
            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, (double)0);
            tg.Children.Add(rt);
            
            tg.Children.Add(tt);
            
            this.RenderTransform = tg;
            
            SetLooks();
        }

        void _model_moved(object sender, EventArgs args)
        {
            
            SetLooks();
        }

        void SetLooks()
        {
            double newAtan2 = Math.Atan2(_model.vector.y, _model.vector.x);

            if (lastAtan2 != newAtan2)
            {
                // Adding 90 degrees points the shape's upward side along travel. Moving right
                // (1,0) gives 90, and moving down (0,1) gives atan2 π/2, or 180.
                double angle = newAtan2 * (180 / Math.PI) + 90;
                rt.Angle=angle;
                // The pivot is the control's centre in local coordinates, which works because the
                // rotation is applied before the translation.
                rt.CenterX = -drawPosX;
                rt.CenterY = -drawPosY;
                
                lastAtan2 = newAtan2;
                
            }

            // Translation is updated on every call, even when the angle is unchanged.
            tt.X = _model.position.X+drawPosX;
            tt.Y = _model.position.Y+drawPosY;
        }

    }
}
