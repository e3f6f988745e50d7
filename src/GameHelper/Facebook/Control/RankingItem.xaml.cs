/*
 * Code-behind whose constructor only builds the control from its XAML.
 */
using System.Windows.Controls;

namespace GameHelper.Facebook.Control
{
    public partial class RankingItem : UserControl
    {
        public RankingItem()
        {
            InitializeComponent();
        }
    }
}
