/*
 * Carries the message text that Ranking.OnError hands to RankingError subscribers.
 */
using System;

namespace GameHelper.Facebook
{
    public class RankingErrorEventArgs : EventArgs
    {
        public String Error;
    }
}
