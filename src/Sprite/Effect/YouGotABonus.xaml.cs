using System.Windows.Controls;

namespace ThreeMinutesShooting.Sprite.Effect
{
    public partial class YouGotABonus : UserControl
    {
        ThreeMinutesShooting.Model.Effect _model;

        public YouGotABonus(ThreeMinutesShooting.Model.Effect model)
        {
            InitializeComponent();
            _model = model;
            _model.uielement = this;

            this.SetValue(Canvas.LeftProperty, (double)_model.position.X - 0.5 * this.Width);
            this.SetValue(Canvas.TopProperty, (double)_model.position.Y - 0.5 * this.Height);
        }
    }
}
