// Stand-in for the host program's plug-in SDK (OpenForYouyi), which can't be had here:
// only the types and members that src/ uses. The host fills Static_parms and sets the delegates.
using LotteryData.Enums;
using OpenForYouyi.StructY;
using System;
using System.Collections.Generic;

namespace OpenForYouyi
{
    public static class Static_parms
    {
        public static List<string> FollowUsers = new List<string>();
        public static Dictionary<GameType, string> GameInfoIndex = new Dictionary<GameType, string>();
        public static string UpServerData;
    }

    public class Login
    {
        public string userName;
        public string passWord;
    }
}

namespace OpenForYouyi.StructY
{
    public enum Enum_UserState { Login }

    public enum Enum_LoginResult { true_agency, true_player }

    public class Struct_PortAttribute_Agenycy
    {
        public Action<GameType, Struct_UserBet[]> OnAddBetdataToWait;
    }

    public class Struct_PortAttribute_User
    {
        public bool IsLogin;
    }

    public class Struct_NavUrlAndCode
    {
        public string NavUrl;
        public string NavCode;
    }

    public class Struct_UserBet
    {
        public string BetNum, GameIndex, BetContet, BetTime, userName, GameTypeStr;
        public double BetMoney;
        public GameType GameType;
    }

    public class Struct_GameInfo
    {
        public string GameIndex;
        public int CloseTime, OpenTime;
        public GameType gameType;
    }
}

namespace OpenForYouyi.Interface
{
    public abstract class Interface_GameAgencyPort
    {
        public abstract string Guid { get; }
        public abstract double Versions { get; }
        public abstract Struct_PortAttribute_Agenycy PortAtt { get; set; }
        public abstract List<string> InCacheGetNavUrls { get; }
        public abstract Struct_NavUrlAndCode GetNavUrlAndCode { get; }
        public abstract void GetBetData(GameType gameType, string targetUser, string userUid, out string errCode);
        public abstract Dictionary<string, string> GetUserList(bool GetAll = false, bool onLine = false);
        public abstract Enum_UserState GetUserState();
        public abstract bool LoginAgency(Login login, out Enum_LoginResult LogingResult, out string LoginHtmlCode);
        public abstract void OnDispose();
        public abstract void SetNavUrls(List<string> navUrls, Struct_NavUrlAndCode NavUrlAndCode, bool startAgainLogin);
    }

    public abstract class Interface_GameUserPort
    {
        public abstract string Guid { get; }
        public abstract Struct_PortAttribute_User PortAtt { get; set; }
        public abstract Struct_NavUrlAndCode GetNavUrlAndCode { get; }
        public abstract Struct_GameInfo GetGameInfo(GameType gameType);
        public abstract Enum_UserState GetUserState();
        public abstract void user_OnNeedLogin(string loginMsg, out Enum_LoginResult errMsg);
        public abstract void OnDispose();
        public abstract void OnGameIndexEnd(GameType gameType);
        public abstract int MaxBetNum { get; }
    }
}
