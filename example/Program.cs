// The host's part, and no more: starts the data server replacement on loopback, sets the plug-in up,
// then polls it once at start and once more for each line read on standard input.
// Usage: Example.exe <bets file> <game type> <game index>
using _999_模拟盘口_GamePort;
using LotteryData;
using LotteryData.Enums;
using OpenForYouyi;
using OpenForYouyi.StructY;
using System;
using System.Collections.Generic;

/// <summary>
/// Each pass of the loop asks the agency for the user list and then for each user's bets, and reads
/// the member's game info; the plug-in answers from the statics set just below.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        // args[1] must spell a GameType member exactly (PK10, SSC or XYFT), or Enum.Parse throws;
        // fewer than three arguments throw before anything starts.
        GameType gameType = (GameType)Enum.Parse(typeof(GameType), args[1]);
        using (DataServer server = new DataServer(args[0], DataServer.FreePort()))
        {
            // The server URL and the current game index go into the shared statics before the
            // agency or member is used, as the tests also do.
            Static_parms.UpServerData = server.Url;
            Static_parms.GameInfoIndex[gameType] = args[2];
            // The draw opens one minute from now, so the first game info reports about 60 seconds
            // to open and 50 to close.
            Static_Lottery.GameNextInfo[gameType] = new GameNextInfo { NextGameIndex = args[2], OpenTime = DateTime.Now.AddMinutes(1) };

            ForAgency agency = new ForAgency();
            agency.PortAtt = new Struct_PortAttribute_Agenycy
            {
                OnAddBetdataToWait = (type, bets) =>
                {
                    // The agency hands bets on through this callback, possibly in several calls
                    // per poll (the tests see batches of at most ten).
                    foreach (Struct_UserBet bet in bets)
                        Console.WriteLine("bet handed on: {0} {1} {2} no.{3} at {4}: {5} x {6}", bet.userName, bet.GameTypeStr, bet.GameIndex, bet.BetNum, bet.BetTime, bet.BetContet, bet.BetMoney);
                }
            };
            Login login = new Login();
            // The login object is filled in by the call, so login.userName printed next shows the
            // simulated account.
            bool ok = agency.LoginAgency(login, out Enum_LoginResult result, out string html);
            Console.WriteLine("agency login: {0} {1} as {2}", ok, result, login.userName);
            agency.SetNavUrls(new List<string> { server.Url }, new Struct_NavUrlAndCode { NavUrl = server.Url, NavCode = "8888" }, false);
            Console.WriteLine("nav: {0} code {1}", agency.GetNavUrlAndCode.NavUrl, agency.GetNavUrlAndCode.NavCode);
            ForUser member = new ForUser { PortAtt = new Struct_PortAttribute_User() };
            member.user_OnNeedLogin("", out Enum_LoginResult memberResult);
            Console.WriteLine("member login: {0}, IsLogin {1}", memberResult, member.PortAtt.IsLogin);

            // The do-while polls once before any input; the loop ends when ReadLine returns null,
            // at the end of standard input.
            do
            {
                Dictionary<string, string> users = agency.GetUserList();
                Console.WriteLine("users: " + string.Join(",", users.Keys));
                // errCode is ignored; any bets found arrive through OnAddBetdataToWait, not
                // through a return value.
                foreach (string user in users.Keys)
                    agency.GetBetData(gameType, user, "", out string errCode);
                Struct_GameInfo info = member.GetGameInfo(gameType);
                Console.WriteLine("game info: {0} {1}, opens in {2}s, closes in {3}s", info.gameType, info.GameIndex, info.OpenTime, info.CloseTime);
            } while (Console.ReadLine() != null);
        }
    }
}
