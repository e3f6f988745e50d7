/*
 * Draws an enemy bullet model and follows it. The sprite registers itself as the model's uielement
 * and listens to Moved, then repositions through a translate transform so its centre sits on the
 * model position.
 */
namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ThreeMinutesShooting.Model.EnemyBullets;

    public partial class HeartNormal : UserControl
    {
#pragma warning disable 414
        private System.Windows.Media.Color color;
#pragma warning restore 414

        private EnemyBulletNormal _model;
        private double drawPosY;
        private double drawPosX;

        private TransformGroup tg = new TransformGroup();
        private TranslateTransform tt = new TranslateTransform();

        public HeartNormal(EnemyBulletNormal model)
        {
            this.InitializeComponent();

            this._model = model;
            this._model.Moved += this._model_moved;
            this._model.uielement = this;

            // Half-size offsets centre the sprite, e.g. a 16-wide control at model X 100 gets tt.X
            // 92.
            this.drawPosY = -0.5 * this.Height;
            this.drawPosX = -0.5 * this.Width;

            // Canvas offsets are zeroed so the translate transform alone sets the position.
            this.SetValue(Canvas.LeftProperty, 0d);
            this.SetValue(Canvas.TopProperty, 0d);
            this.tg.Children.Add(this.tt);
            this.RenderTransform = tg;

            // Places the sprite before the first Moved event arrives.
            this.SetProperties();
        }

        private void _model_moved(object sender, EventArgs args)
        {
            this.SetProperties();
        }

        private void SetProperties()
        {
            this.tt.X = this._model.position.X + this.drawPosX;
            this.tt.Y = this._model.position.Y + this.drawPosY;
        }
    }
}
