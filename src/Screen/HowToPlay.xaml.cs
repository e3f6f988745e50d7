/*
 * A screen whose button goes back to the title by asking the enclosing PageSwitcher to show a new
 * Title.
 */
using System.Windows;
using System.Windows.Controls;

namespace ThreeMinutesShooting.Screen
{
    public partial class HowToPlay : UserControl
    {
        public HowToPlay()
        {
            InitializeComponent();
        }

        private void BtnToTitle_Click(object sender, RoutedEventArgs e)
        {
            // The screen must be the direct child of a PageSwitcher; otherwise switcher is null
            // and Navigate throws.
            var switcher = this.Parent as PageSwitcher;
            var newControl = new Title();
            switcher.Navigate(newControl);
        }
    }
}
