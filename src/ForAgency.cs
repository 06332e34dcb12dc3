/*
 * Pulls other accounts' bet records from an upstream server and hands them in batches of up to ten
 * to the port's wait queue through PortAtt. Per game type and account, it remembers which bet
 * numbers it has already delivered, so repeated polls skip them. GetUserList polls the same server
 * for an account list and keeps it in a cache that is rebuilt after ten minutes. Login and user
 * state always report success without any request. Navigation settings are only stored on the
 * GoHttp holder and read back through the two nav properties.
 */
using Class_tools;
using Class_tools.Struct;
using LotteryData.Enums;
using OpenForYouyi;
using OpenForYouyi.Interface;
using OpenForYouyi.StructY;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace _999_模拟盘口_GamePort
{
    public partial class ForAgency : Interface_GameAgencyPort
    {
        /// <summary>
        /// Only holds the navigation settings; every request in this class goes through tuHttp
        /// instead.
        /// </summary>
        public GoHttp http;
        /// <summary>
        /// Per game type and account, maps each delivered batch of bet numbers to that batch's game
        /// index; List keys compare by reference, so lookups go through the Tools helpers that scan
        /// contents.
        /// </summary>
        public Dictionary<GameType, Dictionary<string, Dictionary<List<string>, string>>> LastGetUserBetNum;
        /// <summary>
        /// Account cache returned by GetUserList, with every value left empty; time marks when it
        /// was last reset.
        /// </summary>
        public Dictionary<string, string> info;
        public DateTime time;
        public Tu_MyHttp tuHttp;

        public ForAgency()
        {
            http = new GoHttp();
            LastGetUserBetNum = new Dictionary<GameType, Dictionary<string, Dictionary<List<string>, string>>>();
            info = new Dictionary<string, string>();
            time = DateTime.Now;
            tuHttp = new Tu_MyHttp();
        }

        public override string Guid => "{7E402141-C2B7-4FEA-B3B5-E62792D6A605}";

        /// <summary>
        /// Single path for every request here, so GetBetData and GetUserList share one client.
        /// </summary>
        public string GetResult(HttpItem item) => tuHttp.GetHtml(item);

        public override double Versions
        {
            get => 1.0;
        }

        public override Struct_PortAttribute_Agenycy PortAtt { get; set; }
        public override List<string> InCacheGetNavUrls
        {
            get
            {
                return http.NavUrls;
            }
        }
        public override OpenForYouyi.StructY.Struct_NavUrlAndCode GetNavUrlAndCode
        {
            get
            {
                return http.Nav;
            }
        }
        /// <summary>
        /// errCode stays empty on success, including when nothing was fetched; any exception ends
        /// the call with its message and delivers nothing.
        /// </summary>
        public override void GetBetData(GameType gameType, string targetUser, string userUid, out string errCode)
        {
            errCode = "";
            try
            {
                string userAccount = targetUser;
                // Account names with an underscore are reduced with GetLeft_k, and that reduced
                // name is used for the request, the cache and the order owner.
                if (targetUser.Contains("_"))
                {
                    userAccount = Tu_string.GetLeft_k(targetUser, "_");
                }
                // Accounts listed in Static_parms.FollowUsers are skipped entirely.
                if (Static_parms.FollowUsers.Contains(userAccount))
                {
                    return;
                }
                // An unknown game type is still requested, with an empty game index.
                string GameTypeIndex = "";
                if (Static_parms.GameInfoIndex.ContainsKey(gameType))
                    GameTypeIndex = Static_parms.GameInfoIndex[gameType];
                string postData = string.Format("{{\"GameTypeStr\":\"{0}\",\"userAccount\":\"{1}\",\"GameIndex\":\"{2}\"}}", gameType.ToString(), userAccount, GameTypeIndex);

                HttpItem item = new HttpItem()
                {
                    URL = Static_parms.UpServerData + "/FollowSoft/DownData",
                    Method = "POST",
                    Postdata = postData,
                    ContentType = "application/json;charset=UTF-8"
                };
                String html = GetResult(item);
                if (string.IsNullOrWhiteSpace(html) || html.Contains("本次请求并未返回任何数据"))
                {
                    return;
                }
                if (!LastGetUserBetNum.ContainsKey(gameType))
                    LastGetUserBetNum.Add(gameType, new Dictionary<string, Dictionary<List<string>, string>>());
                List<Struct_UserBet> orders = new List<Struct_UserBet>();
                // The reply is '#'-separated records of '='-separated fields; for "1001=A7=t=X$5"
                // the index is 1001, bet number A7, time t, content X and money 5.
                List<string> records = html.Split('#').ToList();
                for (int i = 0; i < records.Count; i++)
                {
                    if (!records[i].Contains("=") || string.IsNullOrWhiteSpace(records[i]))
                    {
                        continue;
                    }
                    List<string> fields = records[i].Split('=').ToList();
                    Struct_UserBet order = new Struct_UserBet();
                    // The bet number is read first so cached numbers are skipped before the other
                    // fields are parsed; a record with only two fields still fails here if that
                    // number is new.
                    order.BetNum = fields[1];
                    //此處代理端判斷自已的緩存
                    if (Tu_string.NotNullOrWhite(order.BetNum) && LastGetUserBetNum[gameType].ContainsKey(userAccount) &&
                        Tools.Exists(LastGetUserBetNum[gameType][userAccount], order.BetNum)) continue;
                    //訂單號沒有重複，並且不為空訂單對象TIME
                    if (!orders.Exists(a => a.BetNum == order.BetNum) && Tu_string.NotNullOrWhite(order.BetNum))
                    {
                        order.GameIndex = fields[0];
                        order.BetContet = Tu_string.GetLeft_k(fields[3], "$").Trim();
                        // A missing '$' part or non-numeric money throws, so one bad record drops
                        // the whole reply.
                        order.BetMoney = Convert.ToDouble(Tu_string.GetRight_K(fields[3], "$").Trim());
                        order.BetTime = fields[2];
                        order.userName = userAccount;
                        order.GameType = gameType;
                        order.GameTypeStr = gameType.ToString();
                        orders.Add(order);
                    }
                }
                // For example, 23 orders give two batches of ten, then 23 - 20 = 3 in a last
                // batch; 20 orders skip the remainder step, and ten or fewer go out as a single
                // batch.
                if (orders.Count > 10)
                {
                    for (int i = 0; i < orders.Count / 10; i++)
                    {
                        //有很多單
                        PortAtt.OnAddBetdataToWait(gameType, orders.Skip(10 * i).Take(10).ToArray());
                    }
                    if (orders.Count - (orders.Count / 10) * 10 > 0)
                    {
                        PortAtt.OnAddBetdataToWait(gameType, orders.Skip((orders.Count / 10) * 10).Take(orders.Count - (orders.Count / 10) * 10).ToArray());
                    }
                }
                else if (orders.Count > 0)
                {
                    PortAtt.OnAddBetdataToWait(gameType, orders.ToArray());
                }
                //代理拿到單記住已經取過的單號，防止重複獲取
                if (orders.Count > 0)
                {
                    if (!LastGetUserBetNum[gameType].ContainsKey(userAccount))
                        LastGetUserBetNum[gameType].Add(userAccount, new Dictionary<List<string>, string>());
                    // If the first order's game index matches no stored batch, the account's cache
                    // is cleared, so a new index starts a fresh history.
                    if (!Tools.Exists(LastGetUserBetNum[gameType][userAccount], orders.First().GameIndex, true))
                    {
                        LastGetUserBetNum[gameType][userAccount].Clear();
                    }
                    // Orders were already filtered against the cache, so this list normally holds
                    // all of this reply's bet numbers.
                    List<string> betNumList = new List<string>();
                    orders.ForEach(a =>
                    {
                        if (!Tools.Exists(LastGetUserBetNum[gameType][userAccount], a.BetNum))
                        {
                            betNumList.Add(a.BetNum);
                        }
                    });
                    // The batch is stored under the first order's index, unless an equal set of
                    // numbers is already a key.
                    if (!Tools.ExistKey(LastGetUserBetNum[gameType][userAccount], betNumList))
                        LastGetUserBetNum[gameType][userAccount].Add(betNumList, orders.First().GameIndex);
                }
            }
            catch (Exception ex)
            {
                errCode = ex.Message;
                return;
            }
        }

        /// <summary>
        /// Returns the same cached dictionary object; on an empty reply or any exception the
        /// current cache comes back unchanged.
        /// </summary>
        public override Dictionary<string, string> GetUserList(bool GetAll = false, bool onLine = false)
        {
            try
            {
                // Rebuilt after ten minutes so accounts no longer sent by the server eventually
                // disappear.
                if (DateTime.Now.Subtract(time).TotalMinutes >= 10)
                {
                    info = new Dictionary<string, string>();
                    time = DateTime.Now;
                }
                HttpItem item_s = new HttpItem()
                {
                    URL = Static_parms.UpServerData + "/FollowSoft/DownUser",
                    Method = "GET",
                };
                var html = GetResult(item_s);
                if (string.IsNullOrWhiteSpace(html))
                {
                    return info;
                }
                // The reply is a comma-separated list of account entries.
                var users = html.Split(',').ToList();
                for (int i = 0; i < users.Count; i++)
                {
                    string username = Tu_string.GetLeft(users[i], "_");
                    bool is_exist = false;
                    if (info.Count > 0)
                    {
                        var keys = info.Keys.ToList();
                        is_exist = keys.Exists(a => a.StartsWith(username + "_"));
                    }
                    // An entry is added only if it is not already a key and no key starts with its
                    // GetLeft part followed by "_", so only the first entry for each such name is
                    // kept.
                    if (!info.ContainsKey(users[i]) && !is_exist)
                    {
                        info.Add(users[i], "");
                    }
                }
                return info;
            }
            catch (Exception ex)
            {
                return info;
            }
        }

        public override Enum_UserState GetUserState()
        {
            return Enum_UserState.Login;
        }

        /// <summary>
        /// Overwrites the login's name and password with fixed texts and always reports an agency
        /// login without any request.
        /// </summary>
        public override bool LoginAgency(Login login, out Enum_LoginResult LogingResult, out string LoginHtmlCode)
        {
            login.userName = "模拟代理账号";
            login.passWord = "模拟代理密码";
            LogingResult = Enum_LoginResult.true_agency;
            LoginHtmlCode = "";
            return true;
        }

        public override void OnDispose()
        {
            
        }

        public override void SetNavUrls(List<string> navUrls, Struct_NavUrlAndCode NavUrlAndCode, bool startAgainLogin)
        {
            // Empty or null input leaves the stored values as they were; the list is copied, not
            // shared.
            if (navUrls != null && navUrls.Count > 0)
            {
                http.NavUrls = new List<string>(navUrls);
            }
            // Nav is replaced only when the argument is non-null and passes the IsNullOrWhiteSpace
            // check on its URL and code.
            if (NavUrlAndCode != null && !Tu_string.IsNullOrWhiteSpace(new string[] { NavUrlAndCode.NavUrl, NavUrlAndCode.NavCode }))
            {
                http.Nav = new Struct_NavUrlAndCode()
                {
                    NavCode = NavUrlAndCode.NavCode,
                    NavUrl = NavUrlAndCode.NavUrl
                };
            }
        }
    }
}
