/*
 * Sprite for a bonus effect that centres itself on the effect's position once, when built; it
 * never subscribes to Moved, so later movement of the effect does not reach it.
 */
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

            this.SetValue(Canvas.LeftProperty, _model.position.X - 0.5 * this.Width);
            this.SetValue(Canvas.TopProperty, _model.position.Y - 0.5 * this.Height);
        }
    }
}
