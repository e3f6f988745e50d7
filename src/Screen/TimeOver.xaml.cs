using System.Windows.Controls;

namespace ThreeMinutesShooting.Screen
{
    public partial class TimeOver : UserControl
    {
        public TimeOver()
        {
            InitializeComponent();
        }
    }
}
