using _999_模拟盘口_GamePort;
using OpenForYouyi;
using OpenForYouyi.StructY;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AgencyTests
{
    [Fact]
    public void LoginAgency_FillsTheSimulatedAccount()
    {
        ForAgency agency = new ForAgency();
        Login login = new Login();
        Assert.True(agency.LoginAgency(login, out Enum_LoginResult result, out string html));
        Assert.Equal(Enum_LoginResult.true_agency, result);
        Assert.Equal("模拟代理账号", login.userName);
        Assert.Equal("模拟代理密码", login.passWord);
        Assert.Equal(Enum_UserState.Login, agency.GetUserState());
    }
}
