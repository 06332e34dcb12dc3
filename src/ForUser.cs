/*
 * Player side of the same simulated port: login always succeeds, no bets are allowed, and game
 * timing comes from the shared LotteryData schedule instead of any request. GetGameInfo turns the
 * next draw's open time into seconds from now.
 */
using Class_tools;
using LotteryData.Enums;
using OpenForYouyi;
using OpenForYouyi.Interface;
using OpenForYouyi.StructY;
using System;
using System.Windows.Forms;
namespace _999_模拟盘口_GamePort
{
    public class ForUser : Interface_GameUserPort
    {
        public override string Guid => "{804E09F6-04E8-4F27-AC88-4BD17DCC08F7}";

        /// <summary>
        /// Set by the host; user_OnNeedLogin writes IsLogin on it, so it must be assigned before
        /// login.
        /// </summary>
        public override Struct_PortAttribute_User PortAtt { get; set; }

        public override OpenForYouyi.StructY.Struct_NavUrlAndCode GetNavUrlAndCode
        {
            get
            {
                return http.Nav;
            }
        }
        public GoHttp http = new GoHttp();
        /// <summary>
        /// Throws if GameNextInfo has no entry for the game type.
        /// </summary>
        public override OpenForYouyi.StructY.Struct_GameInfo GetGameInfo(GameType gameType)
        {
            int secondsToOpen = (int)LotteryData.Static_Lottery.GameNextInfo[gameType].OpenTime.Subtract(DateTime.Now).TotalSeconds;
            // Past open times clamp to 0, but CloseTime can still go negative: 4 seconds left
            // gives 4 - 10 = -6.
            if (secondsToOpen < 0) secondsToOpen = 0;
            return new Struct_GameInfo()
            {
                GameIndex = LotteryData.Static_Lottery.GameNextInfo[gameType].NextGameIndex,
                CloseTime = secondsToOpen - 10,
                OpenTime = secondsToOpen,
                gameType = gameType
            };
        }

        public override OpenForYouyi.StructY.Enum_UserState GetUserState()
        {
            return Enum_UserState.Login;
        }

        public override void user_OnNeedLogin(string loginMsg, out Enum_LoginResult errMsg)
        {
            errMsg = Enum_LoginResult.true_player;
            // Always succeeds, with no check of loginMsg.
            PortAtt.IsLogin = true;
        }

        public override void OnDispose()
        {
            
        }

        public override void OnGameIndexEnd(GameType gameType)
        {
        }

        /// <summary>
        /// Zero as the maximum bet count.
        /// </summary>
        public override int MaxBetNum => 0;
    }

}
