// Stand-in for the host program's lottery data (LotteryData), which can't be had here:
// a few game types and the next draw of each, which the host fills.
using LotteryData.Enums;
using System;
using System.Collections.Generic;

namespace LotteryData.Enums
{
    public enum GameType { PK10, SSC, XYFT }
}

namespace LotteryData
{
    public class GameNextInfo
    {
        public string NextGameIndex;
        public DateTime OpenTime;
    }

    public static class Static_Lottery
    {
        public static Dictionary<GameType, GameNextInfo> GameNextInfo = new Dictionary<GameType, GameNextInfo>();
    }
}
