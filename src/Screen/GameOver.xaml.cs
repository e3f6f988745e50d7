/*
 * The end-of-game screen. It shows one of three result images, displays the score, and offers a
 * high-score posting form when the score is a new high. Its mode must be set before the control
 * loads, because the Loaded handler reads it. Leaving the screen through the button saves the high
 * score. A mouse click leaves without saving.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Security.Cryptography;
using System.Text;
using GameHelper.Normal.Screen;

namespace ThreeMinutesShooting.Screen
{
    public partial class GameOver : UserControl
    {
        /// <summary>
        /// Chooses which of the three result images Loaded makes visible.
        /// </summary>
        public enum Mode { Normal, TimeOver, Clear };
        private GameHelper.Data.Score score;
        private FormPostingHighScore highScoreControl;
        public Mode mode;
        
        public GameOver(GameHelper.Data.Score _score)
        {
            InitializeComponent();

            // Created hidden and added to the layout. Loaded shows it only for a new high score.
            this.highScoreControl = new FormPostingHighScore();
            this.highScoreControl.Visibility = System.Windows.Visibility.Collapsed;
            this.LayoutRoot.Children.Add(this.highScoreControl);
            
            score = _score;

            // Shows the score's own formatted text.
            this.ScoreText.Text = score.ToStringFormat();

            this.BtnToTitle.Focus();
        }

        void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Navigation relies on this control's parent being a PageSwitcher.
            var switcher = this.Parent as PageSwitcher;
            var newControl = new Title();
            switcher.Navigate(newControl);
        }

        private void BtnToTitle_Click(object sender, RoutedEventArgs e)
        {
            score.SaveHighScore();
            var switcher = this.Parent as PageSwitcher;
            var newControl = new Title();
            switcher.Navigate(newControl);
        }

        /// <summary>
        /// Returns the SHA-1 of the UTF-8 bytes of val as 40 upper-case hex characters with no
        /// separators.
        /// </summary>
        static public string GetSHA1Hash(string val)
        {
            // HEXに変換
            string hex;
            Encoding.Unicode.GetEncoder();
            byte[] buf = Encoding.UTF8.GetBytes(val);

            // ハッシュ値計算
            SHA1 sha1 = new SHA1Managed();
            byte[] hash1 = sha1.ComputeHash(buf);
            // BitConverter gives pairs such as "0A-1F-…", and the hyphens are stripped on the next
            // line.
            hex = BitConverter.ToString(hash1);
            hex = hex.Replace("-", ""); // ハイフンを削除
            return hex.ToUpper();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            switch (mode)
            {
                case Mode.Normal:
                    this.GameOver01Image.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Mode.TimeOver:
                    this.GameOver02Image.Visibility = System.Windows.Visibility.Visible;
                    break;
                case Mode.Clear:
                    this.GameOver03Image.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
            // The high-score form also receives the score, so it can post it.
            if (score.IsNewHighScore())
            {
                this.highScoreControl.Visibility = System.Windows.Visibility.Visible;
                this.highScoreControl.Score = this.score;
            }
        }
    }
}
