/*
 * Code-behind for a user control that only loads its XAML layout and adds no behaviour.
 */
namespace ThreeMinutesShooting.Screen.Facebook
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public partial class PowerSetting : UserControl
    {
        public PowerSetting()
        {
            InitializeComponent();
        }
    }
}
