/*
 * User control that, after loading its XAML, places a Title screen as the only child of its layout
 * root.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ThreeMinutesShooting
{
    public partial class Page : UserControl
    {
        private UserControl childPage;

        public Page()
        {
            InitializeComponent();

            this.childPage = new Screen.Title();
            this.LayoutRoot.Children.Add(this.childPage);
        }
    }
}
