/*
 * Holds the navigation URL list and URL/code pair; both stay null until SetNavUrls assigns them.
 */
using Class_tools;
using LotteryData.Enums;
using OpenForYouyi.StructY;
using System.Collections.Generic;

namespace _999_模拟盘口_GamePort
{
    public class GoHttp
    {
        public OpenForYouyi.StructY.Struct_NavUrlAndCode Nav { get; set; } = null;

        public List<string> NavUrls { get; set; } = null;
    }
}
