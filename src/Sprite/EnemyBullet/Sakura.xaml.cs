/*
 * Draws a large cherry-blossom bullet that follows its EnemyBulletNormal model and slowly spins.
 * Each Moved event from the model bumps a private move counter and reruns SetProperty. SetProperty
 * centers the control on the model and, every fourth move, updates the rotation.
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
    public partial class Sakura : UserControl
    {
        RotateTransform rt = new RotateTransform();
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        private EnemyBulletNormal _model;
        private int substatus = 0;
        private double drawPosY = -2;
        private double drawPosX = -2;

        public Sakura(EnemyBulletNormal model)
        {
            InitializeComponent();

            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;

            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, 0D);

            this.tg.Children.Add(this.rt);
            this.tg.Children.Add(this.tt);
            this.RenderTransform = this.tg;

            SetProperty();
        }

        void _model_moved(object sender, EventArgs args)
        {
            this.substatus++;
            SetProperty();
        }

        private void SetProperty()
        {
            if (this.substatus % 4 == 0)
            {
                // Integer division makes the spin one degree per four moves; for example, after 40
                // moves the angle is 10°. The rotation center is set to the control's middle so it
                // turns in place before the translate moves it.
                this.rt.Angle = this.substatus / 4;
                this.rt.CenterX = -this.drawPosX;
                this.rt.CenterY = -this.drawPosY;
            }
            this.tt.X = _model.position.X + drawPosX;
            this.tt.Y = _model.position.Y + drawPosY;
        }

    }
}
