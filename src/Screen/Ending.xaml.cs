/*
 * Shows the ending screen for about 90 rendered frames, then hands the score to a GameOver screen
 * in Clear mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GameHelper.Data;

namespace ThreeMinutesShooting.Screen
{
    public partial class Ending : UserControl
    {
        bool isMove;
        int substatus;

        Score score;

        public Ending(Score _score)
        {
            InitializeComponent();
            // The screen ticks once per rendered frame rather than on a timer.
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);

            score = _score;

            isMove = true;
        }

        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (isMove)
            {
                UpdateTick();
            }
        }

        private void UpdateTick()
        {
            if (substatus >= 90)
            {
                // Delegates compare equal by target and method, so this new handler removes the
                // one added in the constructor; without this line the tick would keep running and
                // navigate again on every frame.
                CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
                PageSwitcher page = Parent as PageSwitcher;
                GameOver gameover = new GameOver(score);
                gameover.mode = GameOver.Mode.Clear;
                page.Navigate(gameover);
            }
            substatus++;
        }
    }
}
