/*
 * These tests run the agency plug-in against a local DataServer that serves a temp bets file.
 * xUnit builds a new instance per test, so each test starts its own server on a free port, points
 * Static_parms at it and records every batch passed to OnAddBetdataToWait. Static_parms is shared
 * by all tests, which is why parallel runs are turned off. AddBets appends lines to the file, and
 * Poll runs one GetBetData and returns the bet numbers in the order they were handed on.
 */
using _999_模拟盘口_GamePort;
using LotteryData.Enums;
using OpenForYouyi;
using OpenForYouyi.StructY;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AgencyTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, so the server lists no users and no bets until
    /// AddBets appends lines.
    /// </summary>
    private readonly string betsFile = Path.GetTempFileName();
    private readonly DataServer server;
    private readonly ForAgency agency = new ForAgency();
    private readonly List<Struct_UserBet[]> batches = new List<Struct_UserBet[]>();

    public AgencyTests()
    {
        server = new DataServer(betsFile, DataServer.FreePort());
        Static_parms.UpServerData = server.Url;
        Static_parms.GameInfoIndex[GameType.PK10] = "100";
        // FollowUsers is static and one test adds to it, so it is emptied here for every test.
        Static_parms.FollowUsers.Clear();
        agency.PortAtt = new Struct_PortAttribute_Agenycy { OnAddBetdataToWait = (type, bets) => batches.Add(bets) };
    }

    public void Dispose()
    {
        server.Dispose();
        File.Delete(betsFile);
    }

    private void AddBets(string user, string index, params int[] betNums)
    {
        // AddBets("x_1", "100", 7) appends "x_1|PK10|100|7|10:00:07|大|7.5": the seconds are padded
        // to two digits and the money is n.5.
        File.AppendAllLines(betsFile, betNums.Select(n => $"{user}|PK10|{index}|{n}|10:00:{n:00}|大|{n}.5"));
    }

    private List<string> Poll(string user)
    {
        batches.Clear();
        agency.GetBetData(GameType.PK10, user, "", out string errCode);
        return batches.SelectMany(b => b).Select(b => b.BetNum).ToList();
    }

    [Fact]
    public void LoginAgency_FillsTheSimulatedAccount()
    {
        Login login = new Login();
        Assert.True(agency.LoginAgency(login, out Enum_LoginResult result, out string html));
        Assert.Equal(Enum_LoginResult.true_agency, result);
        Assert.Equal("模拟代理账号", login.userName);
        Assert.Equal("模拟代理密码", login.passWord);
        Assert.Equal(Enum_UserState.Login, agency.GetUserState());
    }

    [Fact]
    public void SetNavUrls_KeepsUrlsAndNavOnlyWhenFilled()
    {
        agency.SetNavUrls(new List<string> { "http://a", "http://b" }, new Struct_NavUrlAndCode { NavUrl = "http://a", NavCode = "1" }, false);
        // This second call passes an empty list and a blank code; the assertions below expect
        // neither to replace what the first call set.
        agency.SetNavUrls(new List<string>(), new Struct_NavUrlAndCode { NavUrl = "http://c", NavCode = " " }, false);
        Assert.Equal(new[] { "http://a", "http://b" }, agency.InCacheGetNavUrls);
        Assert.Equal("http://a", agency.GetNavUrlAndCode.NavUrl);
        Assert.Equal("1", agency.GetNavUrlAndCode.NavCode);
    }

    [Fact]
    public void GetUserList_KeepsOneUserPerAccount_AndStartsOverAfterTenMinutes()
    {
        AddBets("x_1", "100", 1);
        AddBets("x_2", "100", 2);
        AddBets("y", "100", 3);
        // x_1 and x_2 share the account x (the part before "_"), so only the first one seen is
        // kept, next to y.
        Assert.Equal(new[] { "x_1", "y" }, agency.GetUserList().Keys);
        File.WriteAllText(betsFile, "");
        AddBets("z_1", "100", 4);
        // With the file rewritten to hold only z_1, the list still keeps x_1 and y, so users
        // gather across calls.
        Assert.Equal(new[] { "x_1", "y", "z_1" }, agency.GetUserList().Keys);
        // Moving time ten minutes back makes the next call start over with only what the server
        // lists now.
        agency.time = DateTime.Now.AddMinutes(-10);
        Assert.Equal(new[] { "z_1" }, agency.GetUserList().Keys);
    }

    [Fact]
    public void GetBetData_ParsesTheAccountsBetsOfTheIndexAndHandsThemOn()
    {
        AddBets("x_1", "100", 7);
        AddBets("x_2", "100", 8);
        AddBets("x_1", "99", 9);
        AddBets("y", "100", 10);
        // The server matches users by the part before "_", so x_2's bet 8 comes back with x_1's 7,
        // while 9 (index 99) and y's 10 do not.
        Assert.Equal(new[] { "7", "8" }, Poll("x_1"));
        Struct_UserBet bet = batches[0][0];
        // "7.5" must parse to the double 7.5, and userName is the bare account x, not x_1.
        Assert.Equal(new object[] { "100", "10:00:07", "大", 7.5, "x", GameType.PK10, "PK10" },
            new object[] { bet.GameIndex, bet.BetTime, bet.BetContet, bet.BetMoney, bet.userName, bet.GameType, bet.GameTypeStr });
    }

    [Fact]
    public void GetBetData_HandsOnTwelveBetsAsTenAndTwo()
    {
        AddBets("x", "100", Enumerable.Range(1, 12).ToArray());
        Poll("x");
        Assert.Equal(new[] { 10, 2 }, batches.Select(b => b.Length));
    }

    [Fact]
    public void GetBetData_HandsOnOnlyNewBets_AndStartsOverAtANewIndex()
    {
        AddBets("x", "100", 1, 2);
        Assert.Equal(new[] { "1", "2" }, Poll("x"));
        // A second poll with no new lines must hand on nothing, so bets already given are
        // remembered per game type and user.
        Assert.Empty(Poll("x"));
        AddBets("x", "100", 3);
        Assert.Equal(new[] { "3" }, Poll("x"));
        Assert.Empty(Poll("x"));
        AddBets("x", "101", 4);
        // The new index is set after bet 4 is added; the server returns only lines of the index
        // asked for.
        Static_parms.GameInfoIndex[GameType.PK10] = "101";
        Assert.Equal(new[] { "4" }, Poll("x"));
        // After the switch, the record for x holds a single entry whose value is the new index
        // 101.
        Assert.Equal(new[] { "101" }, agency.LastGetUserBetNum[GameType.PK10]["x"].Values);
    }

    [Fact]
    public void GetBetData_GivesNothingForAFollowedUser()
    {
        AddBets("x_1", "100", 1);
        // Following account x blocks x_1 too, since both share the part before "_".
        Static_parms.FollowUsers.Add("x");
        Assert.Empty(Poll("x_1"));
    }
}
