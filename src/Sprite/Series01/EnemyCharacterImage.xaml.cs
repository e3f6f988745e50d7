/*
 * Draws an enemy image that follows a Model.Effect. It registers itself as the model's uielement,
 * stays at Canvas 0,0, and on each Moved event copies the model's position into a translate
 * transform, so that position is the image's top-left corner.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace ThreeMinutesShooting.Sprite.Series01 {
    public partial class EnemyCharacterImage : UserControl {
        private Model.Effect model;
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        public EnemyCharacterImage(Model.Effect _model) {
            InitializeComponent();
            model = _model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            tg.Children.Add(tt);
            RenderTransform = tg;
            SetProperty();
        }

        void _model_moved(object sender, EventArgs args) {
            SetProperty();
        }

        void SetProperty() {
            tt.X = model.position.X;
            tt.Y = model.position.Y;
        }
    }
}
