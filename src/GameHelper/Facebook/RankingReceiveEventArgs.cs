/*
 * Carries the parsed ranking rows that Ranking.OnReceive hands to RankingReceive subscribers.
 */
using System;
using System.Collections.Generic;

namespace GameHelper.Facebook
{
    public class RankingReceiveEventArgs : EventArgs
    {
        public List<RankingData> data;
    }
}
