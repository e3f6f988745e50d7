/*
 * Shows a ranking panel for a user by driving a Ranking helper. The constructor subscribes to
 * Ranking's error and receive events. GetHighScore shows the panel and starts a between-friends
 * query. Each query, whether from GetHighScore or the All and BetweenFriends buttons, disables
 * both query buttons. Either event handler turns them back on when Ranking reports back. Received
 * rows are rebuilt as RankingItem controls inside StackPanelRanking.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using GameHelper.Facebook.Control;

namespace GameHelper.Facebook.Form
{
    public partial class FormPostingHighScore : UserControl
    {
        string score;
        public string Score
        {
            set { score = value; }
        }
        
        Ranking ranking = new Ranking();

        public FormPostingHighScore(string userid)
        {
            InitializeComponent();

            ranking.userid = userid;
            // Both handlers re-enable the buttons that the query methods disable, so these
            // subscriptions are what bring the buttons back after a query.
            ranking.RankingError += new Ranking.RankingErrorHandler(error);
            ranking.RankingReceive += new Ranking.RankingReceiveHandler(receive);
            // Result stays hidden until GetHighScore or a successful receive shows it.
            Result.Visibility = Visibility.Collapsed;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Hides both Result and the whole control after calling Ranking.Cancel.
            ranking.Cancel();
            Result.Visibility = Visibility.Collapsed;
            this.Visibility = Visibility.Collapsed;
        }

        public void GetHighScore()
        {
            ButtonAll.IsEnabled = false;
            ButtonBetweenFriends.IsEnabled = false;
            Result.Visibility = Visibility.Visible;
            ranking.GetRankingBetweenFriends();
            this.Visibility = Visibility.Visible;
        }

        private void error(object sender, RankingErrorEventArgs e)
        {
            MessageBox.Show(e.Error);
            ButtonAll.IsEnabled = true;
            ButtonBetweenFriends.IsEnabled = true;
        }
        private void receive(object sender, RankingReceiveEventArgs e)
        {
            
            // With no rows, only a message is shown, and StackPanelRanking keeps whatever list it
            // held before.
            if (e.data.Count == 0)
            {
                MessageBox.Show("no ranking data");
                
            }
            else
            {
                // Clearing first means the panel shows only the latest query's rows, in the order
                // Ranking delivered them.
                StackPanelRanking.Children.Clear();
                Result.Visibility = Visibility.Visible;
                foreach (RankingData d in e.data)
                {
                    RankingItem item = new RankingItem();
                    item.TextBlockName.Text = d.Name;
                    item.TextBlockRanking.Text = d.Rank.ToString();
                    item.TextBlockScore.Text = d.Score;
                    if (d.Pic_square!="")
                    {
                        BitmapImage bmp = new BitmapImage(new Uri(d.Pic_square));
                        item.ImageThumbnail.Source = bmp;
                    }
                    StackPanelRanking.Children.Add(item);
                }
                
            }
            // Reached on both branches, so the query buttons come back whether or not rows
            // arrived.
            ButtonAll.IsEnabled = true;
            ButtonBetweenFriends.IsEnabled = true;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Result.Visibility = Visibility.Collapsed;
            this.Visibility = Visibility.Collapsed;
        }

        private void ButtonAll_Click(object sender, RoutedEventArgs e)
        {
            ButtonAll.IsEnabled = false;
            ButtonBetweenFriends.IsEnabled = false;
            ranking.GetRankingOverall();
        }

        private void ButtonBetweenFriends_Click(object sender, RoutedEventArgs e)
        {
            ButtonAll.IsEnabled = false;
            ButtonBetweenFriends.IsEnabled = false;
            ranking.GetRankingBetweenFriends();
        }
    }
}
