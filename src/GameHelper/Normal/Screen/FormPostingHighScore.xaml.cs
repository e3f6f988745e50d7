/*
 * Lets the player post a score under a name and view the ranking list that a Ranking instance
 * returns. The Score setter stores the value and shows its formatted text. Submitting posts the
 * name and the stored score and disables the button. The Ranking then raises either RankingError,
 * which shows the message and re-enables submitting, or RankingReceive, which binds the returned
 * data to the grid and shows the Result panel. GetHighScore opens the same panel and only fetches
 * scores, and both close buttons hide the whole control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper.Data;

namespace GameHelper.Normal.Screen
{
  public partial class FormPostingHighScore : UserControl
  {
    /// <summary>
    /// One Ranking per form, with its two events wired once in the constructor, so every post or
    /// fetch reports back through error or receive.
    /// </summary>
    private Ranking ranking = new Ranking();
    private Score score;
    public Score Score
    {
      set
      {
        score = value;
        this.TextBlockScore.Text = value.ToStringFormat();
      }
    }

    public FormPostingHighScore()
    {
      InitializeComponent();
      ranking.RankingError += new Ranking.RankingErrorHandler(error);
      ranking.RankingReceive += new Ranking.RankingReceiveHandler(receive);
      this.Result.Visibility = System.Windows.Visibility.Collapsed;
    }

    private void BtnSubmit_Click(object sender, RoutedEventArgs e)
    {
      // Only an exactly empty name is rejected; a name of spaces passes and is posted.
      if (TextName.Text == "")
      {
        MessageBox.Show("Input your name.");
        return;
      }
      ranking.PostScore(TextName.Text, score.ToString());
      BtnSubmit.IsEnabled = false;
    }

    private void BtnCancel_Click(object sender, RoutedEventArgs e)
    {
      ranking.Cancel();
      PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
      {
        this.Result.Visibility = System.Windows.Visibility.Collapsed;
        this.Visibility = System.Windows.Visibility.Collapsed;
      }
    }

    public void GetHighScore()
    {
      PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
      this.Result.Visibility = System.Windows.Visibility.Visible;
      ranking.GetScore();
      this.Visibility = System.Windows.Visibility.Visible;
    }

    private void error(object sender, RankingErrorEventArgs e)
    {
      MessageBox.Show(e.Error);
      BtnSubmit.IsEnabled = true;
    }

    private void receive(object sender, RankingReceiveEventArgs e)
    {
      this.DataGridRanking.ItemsSource = e.data;
      PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
      this.Result.Visibility = System.Windows.Visibility.Visible;
    }

    private void ButtonClose_Click(object sender, RoutedEventArgs e)
    {
      PostingCanvas.Visibility = System.Windows.Visibility.Collapsed;
      {
        this.Result.Visibility = System.Windows.Visibility.Collapsed;
        this.Visibility = System.Windows.Visibility.Collapsed;
      }
    }
  }
}
