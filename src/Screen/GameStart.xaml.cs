/*
 * A screen whose code does nothing beyond building its XAML.
 */
using System.Windows.Controls;

namespace ThreeMinutesShooting.Screen
{
    public partial class GameStart : UserControl
    {
        public GameStart()
        {
            InitializeComponent();
        }
    }
}
