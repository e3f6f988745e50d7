/*
 * Holds a running score; SaveHighScore copies it into the shared HighScore record and writes that
 * record out only when the score beats the stored value.
 */
using System;

namespace GameHelper.Data
{
    public class Score
    {
        public ulong value;

        public Score()
        {
            value = 0;
        }

        public bool IsNewHighScore()
        {
            // The test is strictly greater, so a tie with the stored high score is not saved.
            if(value > HighScore._highestScore)
            {
                return true;
            }
            return false;
        }

        public void SaveHighScore()
        {
            if (IsNewHighScore())
            {
                HighScore._highestScore = value;
                HighScore.WriteOutHighScore();
            }
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public static string ToStringFormat(ulong value)
        {
            // N0 with the invariant culture gives comma-grouped digits and no decimals, so 1234567
            // becomes "1,234,567".
            return String.Format("{0}", value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture));
        }

        public string ToStringFormat ()
        {
            return ToStringFormat(value);
        }
    }
}
