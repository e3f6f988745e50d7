/*
 * Code-behind for a user control that only loads its XAML layout and adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ThreeMinutesShooting.Screen.Gallano
{
    public partial class HighScoreViewer : UserControl
    {
        public HighScoreViewer()
        {
            InitializeComponent();
        }
    }
}
