/*
 * Draws a round enemy bullet whose color follows its EnemyBulletNormal model. The control holds
 * eight colored images, all collapsed at construction, and SetProperties shows the one matching
 * BulletColors while centering the control on the model's position. The model's Moved event reruns
 * SetProperties, so a color change on the model appears on the next move. BitmapCache lets the
 * rendered content be reused while the usual update only moves the translate transform.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Model.EnemyBullets;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class Maru : UserControl
    {
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();
        System.Windows.Controls.Image ImageVisible;
        private EnemyBulletNormal _model;
        private double drawPosY;
        private double drawPosX;

        public Maru(EnemyBulletNormal model)
        {
            InitializeComponent();
            CacheMode = new BitmapCache();

            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            drawPosY = -0.5 * Height;
            // The negative half size shifts the control so the model position lands at its center.
            // For example, a 16 by 16 control at (100, 50) is drawn from (92, 42).
            drawPosX = -0.5 * Width;

            // Every image starts collapsed, so only the one chosen by SetProperties becomes
            // visible.
            Image_Blue.Visibility = System.Windows.Visibility.Collapsed;
            Image_Red.Visibility = System.Windows.Visibility.Collapsed;
            Image_Yellow.Visibility = System.Windows.Visibility.Collapsed;
            Image_Green.Visibility = System.Windows.Visibility.Collapsed;
            Image_Cyan.Visibility = System.Windows.Visibility.Collapsed;
            Image_White.Visibility = System.Windows.Visibility.Collapsed;
            Image_Violet.Visibility = System.Windows.Visibility.Collapsed;
            Image_Orange.Visibility = System.Windows.Visibility.Collapsed;

            // Canvas offsets stay at 0, so placement comes entirely from the translate transform.
            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, 0D);
            
			this.tg.Children.Add(this.tt);
			this.RenderTransform = this.tg;

            SetProperties();
        }

        void _model_moved(object sender, EventArgs args)
        {
            SetProperties();
        }

        private void SetProperties()
        {
            System.Windows.Controls.Image nextImage = null;

            switch (_model.BulletColors)
            {
                case Model.EnemyBullet.BulletColor.Blue:
                    nextImage = this.Image_Blue;
                    break;
                case Model.EnemyBullet.BulletColor.Red:
                    nextImage = this.Image_Red;
                    break;
                case Model.EnemyBullet.BulletColor.White:
                    nextImage = this.Image_White;
                    break;
                case Model.EnemyBullet.BulletColor.Yellow:
                    nextImage = this.Image_Yellow;
                    break;
                case Model.EnemyBullet.BulletColor.Green:
                    nextImage = this.Image_Green;
                    break;
                case Model.EnemyBullet.BulletColor.Cyan:
                    nextImage = this.Image_Cyan;
                    break;
                case Model.EnemyBullet.BulletColor.Violet:
                    nextImage = this.Image_Violet;
                    break;
                case Model.EnemyBullet.BulletColor.Orange:
                    nextImage = this.Image_Orange;
                    break;
            }

            // Visibility is swapped only when the color has changed, so ordinary moves just update
            // the translation. ImageVisible is null before the first call, which is why it is
            // checked for null.
            if (this.ImageVisible != nextImage)
            {
                if (ImageVisible != null)
                    ImageVisible.Visibility = System.Windows.Visibility.Collapsed;
                nextImage.Visibility = System.Windows.Visibility.Visible;
                ImageVisible = nextImage;
            }

            tt.X = _model.position.X +drawPosX;
            tt.Y = _model.position.Y +drawPosY;
        }
    }
}
