/*
 * Plain data holders for one ranking row and a result code. Ranking fills RankingData with a
 * 1-based rank, a score already formatted as text, the decoded name and the pic_square value, and
 * sets date to an empty string.
 */
using System.Windows.Browser;

namespace GameHelper.Facebook
{
    public class RankingData
    {
        private int rank;
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }
        private string score;
        public string Score
        {
            get { return score; }
            set { score = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string date;

        public string pic_square;

        public string Pic_square
        {
            get { return pic_square; }
            set { pic_square = value; }
        }
    }

    public class Result
    {
        public string resultcode;
    }
}
