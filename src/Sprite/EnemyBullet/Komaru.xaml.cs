/*
 * Draws an EnemyBulletNormal as one of eight coloured images and follows the model through its
 * Moved event. Every image starts collapsed. SetProperty then shows the image matching the model's
 * colour and moves the control with a translate transform. Only that transform changes from frame
 * to frame, and Canvas.Left and Top stay at 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ThreeMinutesShooting.Model.EnemyBullets;
using BulletColor = ThreeMinutesShooting.Model.EnemyBullet.BulletColor;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class Komaru : UserControl
    {
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        private double drawPosY = -5;
        private double drawPosX = -5;

        Image ImageVisible;

        private EnemyBulletNormal _model;

        public Komaru(ThreeMinutesShooting.Model.EnemyBullets.EnemyBulletNormal model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            Image_Blue.Visibility = Visibility.Collapsed;
            Image_Red.Visibility = Visibility.Collapsed;
            Image_Yellow.Visibility = Visibility.Collapsed;
            Image_Green.Visibility = Visibility.Collapsed;
            Image_Cyan.Visibility = Visibility.Collapsed;
            Image_White.Visibility = Visibility.Collapsed;
            Image_Violet.Visibility = Visibility.Collapsed;
            Image_Orange.Visibility = Visibility.Collapsed;

            // Offsetting by half the control's size makes the model position the image's centre;
            // with Width 10 and model X 100, tt.X is 95.
            drawPosY = -Height / 2;
            drawPosX = -Width / 2;

            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);

            tg.Children.Add(tt);
            RenderTransform = tg;

            // Called once here so the bullet is visible and placed before its first move.
            SetProperty();
        }

        void _model_moved(object sender, EventArgs args)
        {
            SetProperty();
        }

        private void SetProperty()
        {
            Image image = null;
            // Maps the model's colour to its named image from the XAML.
            switch (_model.BulletColors)
            {
                case BulletColor.Blue: image = Image_Blue; break;
                case BulletColor.Red: image = Image_Red; break;
                case BulletColor.White: image = Image_White; break;
                case BulletColor.Yellow: image = Image_Yellow; break;
                case BulletColor.Green: image = Image_Green; break;
                case BulletColor.Cyan: image = Image_Cyan; break;
                case BulletColor.Violet: image = Image_Violet; break;
                case BulletColor.Orange: image = Image_Orange; break;
            }

            //前回と今回の表示物が異なるなら、書き換えて古い表示物を消す
            if(ImageVisible != image)
            {
                if (ImageVisible != null)
                {
                    ImageVisible.Visibility = Visibility.Collapsed;
                }
                image.Visibility = Visibility.Visible;
                ImageVisible = image;
            }


            // Position is refreshed on every call, whether or not the colour changed.
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }
    }
}
