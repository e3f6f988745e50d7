/*
 * Title screen. It shows the locally stored high score and lets the player toggle BGM, open
 * how-to-play, fetch online high scores, or start the game by button or the Space key. It
 * subscribes to the per-frame rendering event when constructed and unsubscribes before navigating
 * away through its parent PageSwitcher. Focus events switch isMove, which gates the per-frame
 * tick.
 */
namespace ThreeMinutesShooting.Screen
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using GameHelper.Normal.Screen;
    using System.Reflection;

    public partial class Title : UserControl
    {
        private const double OpacityUnfocused = 0.5;
        private const double OpacityFocused = 1;

        /// <summary>
        /// Online high-score form, added collapsed to the layout root; the high-score button asks
        /// it to fetch scores.
        /// </summary>
        private FormPostingHighScore highScoreControl;

        /// <summary>
        /// Set true on construction and when focus arrives, false when focus leaves.
        /// </summary>
        private bool isMove;

        public Title()
        {
            InitializeComponent();
            // Removed before each navigation away, so a screen that has been left stops getting
            // frame callbacks.
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);

            this.isMove = true;

            // Also ensures IsChecked has a value when BeToGame reads .Value.
            this.CheckBoxBGM.IsChecked = false;

            this.highScoreControl = new FormPostingHighScore();
            this.highScoreControl.Visibility = Visibility.Collapsed;
            this.LayoutRoot.Children.Add(highScoreControl);
        }

        private void HTPButton_Click(object sender, RoutedEventArgs e)
        {
            // The direct parent must be a PageSwitcher; otherwise this is null and Navigate
            // throws.
            PageSwitcher parentControl = this.Parent as PageSwitcher;

            // A new delegate instance still removes the handler, because delegates compare equal
            // by target and method.
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            HowToPlay htpScreen = new HowToPlay();
            parentControl.Navigate(htpScreen);
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            BeToGame();
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isMove = true;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (this.isMove == true)
            {
                this.UpdateTick();
            }
        }

        private void BeToGame()
        {
            PageSwitcher parentControl = this.Parent as PageSwitcher;

            var game = new GameScreen();
            // The game gets the switcher before its BGM flag is set and it is shown.
            game.Initialize(parentControl);

            game.Bgm = this.CheckBoxBGM.IsChecked.Value;
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            parentControl.Navigate(game);
        }

        private void UpdateTick()
        {
        }

        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            this.isMove = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reads the stored best score and formats it on each load.
            ulong high = GameHelper.Data.HighScore.ReadHighScore();
            this.HighScoreText.Text = GameHelper.Data.Score.ToStringFormat(high);
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Space starts the game the same way the start button does.
            if (e.Key == Key.Space)
            {
                this.BeToGame();
            }
        }

        private void CheckBoxBGM_Checked(object sender, RoutedEventArgs e)
        {
            var assembly = this.GetType().Assembly;
            // Plays an embedded bell sound each time the box is checked; unchecking plays nothing.
            var seStream = assembly.GetManifestResourceStream("ThreeMinutesShooting.SE.bell01.mp3");
            var seElement = new System.Windows.Controls.MediaElement();
            seElement.SetSource(seStream);
            // The element removes itself when playback ends, so repeated checks do not leave
            // elements behind.
            seElement.MediaEnded += new RoutedEventHandler(this.me_MediaEnded);
            this.LayoutRoot.Children.Add(seElement);
            seElement.Play();
            return;
        }

        private void me_MediaEnded(object sender, RoutedEventArgs e)
        {
            var me = sender as MediaElement;
            this.LayoutRoot.Children.Remove(me);
            return;
        }


        private void CanvasTitle_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void ButtonHightScore_Click(object sender, RoutedEventArgs e)
        {
            this.GetHighScore();
        }

        private void GetHighScore()
        {
            this.highScoreControl.GetHighScore();
        }

        private void imageStartButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void HighScore_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void HowToPlayButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
