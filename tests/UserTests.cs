/*
 * These tests check the member plug-in: logging in marks PortAtt and the user state, and
 * GetGameInfo turns the next draw in Static_Lottery into whole seconds to open and to close.
 */
using _999_模拟盘口_GamePort;
using LotteryData;
using LotteryData.Enums;
using OpenForYouyi.StructY;
using System;
using Xunit;

public class UserTests
{
    private readonly ForUser user = new ForUser { PortAtt = new Struct_PortAttribute_User() };

    [Fact]
    public void UserOnNeedLogin_LogsTheMemberIn()
    {
        user.user_OnNeedLogin("", out Enum_LoginResult result);
        Assert.Equal(Enum_LoginResult.true_player, result);
        Assert.True(user.PortAtt.IsLogin);
        Assert.Equal(Enum_UserState.Login, user.GetUserState());
        // The member is expected to have no nav URL and code at all.
        Assert.Null(user.GetNavUrlAndCode);
    }

    [Fact]
    public void GetGameInfo_GivesTheNextIndexAndSecondsToOpenAndClose()
    {
        // 60.5 seconds ahead is expected to give OpenTime 60 (the fraction dropped) and CloseTime
        // 50, ten seconds earlier.
        Static_Lottery.GameNextInfo[GameType.SSC] = new GameNextInfo { NextGameIndex = "20261213-001", OpenTime = DateTime.Now.AddSeconds(60.5) };
        Struct_GameInfo info = user.GetGameInfo(GameType.SSC);
        Assert.Equal(new object[] { "20261213-001", 60, 50, GameType.SSC }, new object[] { info.GameIndex, info.OpenTime, info.CloseTime, info.gameType });
        // A draw already past gives 0 seconds to open, not a negative number.
        Static_Lottery.GameNextInfo[GameType.SSC].OpenTime = DateTime.Now.AddSeconds(-30);
        Assert.Equal(0, user.GetGameInfo(GameType.SSC).OpenTime);
    }
}
