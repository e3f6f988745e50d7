/*
 * Shows one page at a time as its Content, starting on the Title page unless markup set one.
 * Navigate swaps pages, and GameScreen uses it to open ending and game-over pages.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ThreeMinutesShooting.Screen;

namespace ThreeMinutesShooting {
    public partial class PageSwitcher : UserControl {
        public PageSwitcher() {
            InitializeComponent();

            // ページが指定されていなければ、コンストラクタでトップ・ページを表示する
            if (Content == null) {
                Content = new Title();
            }
        }
        /// <summary>
        /// ページを切り替える
        /// </summary>
        /// <param name="next">次のページ</param>
        public void Navigate(UserControl next) {
            Content = next;
        }
    }
}
