using Class_tools;
using LotteryData.Enums;
using OpenForYouyi;
using OpenForYouyi.Interface;
using OpenForYouyi.StructY;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;
namespace _999_模拟盘口_GamePort
{
    public class ForUser : Interface_GameUserPort
    {
        public override string Guid => "{804E09F6-04E8-4F27-AC88-4BD17DCC08F7}";

        public override Struct_PortAttribute_User PortAtt { get; set; }

        public override OpenForYouyi.StructY.Struct_NavUrlAndCode GetNavUrlAndCode
        {
            get
            {
                return http.Nav;
            }
        }
        public GoHttp http = new GoHttp();
        public override OpenForYouyi.StructY.Struct_GameInfo GetGameInfo(GameType gameType)
        {
            LotteryData.Enums.GameType targetType = gameType;
            int sub = ((int)LotteryData.Static_Lottery.GameNextInfo[targetType].OpenTime.Subtract(DateTime.Now).TotalSeconds);
            int interval = 0;
            if (sub < interval) sub = 0;
            OpenForYouyi.StructY.Struct_GameInfo gameinfo = new Struct_GameInfo()
            {
                GameIndex = LotteryData.Static_Lottery.GameNextInfo[targetType].NextGameIndex,
                CloseTime = sub - 10,
                OpenTime = sub,
                gameType = gameType
            };
            return gameinfo;
        }

        public override OpenForYouyi.StructY.Enum_UserState GetUserState()
        {
            Enum_UserState state = Enum_UserState.Login;

            return state;
        }

        public override void user_OnNeedLogin(string loginMsg, out Enum_LoginResult errMsg)
        {
            errMsg = Enum_LoginResult.true_player;
            PortAtt.IsLogin = true;
        }

        public override void OnDispose()
        {
            
        }

        public override void OnGameIndexEnd(GameType gameType)
        {
        }

        public override int MaxBetNum => 0;
    }

}
