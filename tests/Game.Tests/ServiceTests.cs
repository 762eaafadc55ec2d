using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// The services: achievements in the platform client stand-in, the cloud save, analytics once-events,
/// the remote setting and the register/redeem service. Every web request of these tests goes through
/// GAME_HTTP_PROXY to a LocalWeb on 127.0.0.1; no outside address is reached.
/// </summary>
public class ServiceTests : GameTest, IDisposable
{
    private readonly LocalWeb web;

    public ServiceTests()
    {
        // Made after the base's set-up, which points web requests at a closed port.
        web = new LocalWeb();
    }

    public new void Dispose()
    {
        web.Dispose();
        base.Dispose();
    }

    private static bool Achieved(EnumGameCenterAchievemnetId id)
    {
        bool achieved;
        SteamUserStats.GetAchievement(id.ToString(), out achieved);
        return achieved;
    }

    private int Count(string text)
    {
        return Log.Count(l => l.Contains(text));
    }

    [Fact]
    public void AnInspectedPropUnlocksItsAchievementAndTheMainMenuSendsItAgain()
    {
        Launch();
        Do("click playBtn", "click EN", "click btnPrefab#2", "wait 10", "click freeBtn", "wait 2", "click Prop_Telescope");
        Assert.False(Achieved(EnumGameCenterAchievemnetId.Achievement_Prop_Inspect1));
        // The achievement comes when the prop's story has been read to its end.
        for (int i = 0; i < 10 && null != Active("nextBtn"); i++)
            Do("click nextBtn", "wait 1");
        Assert.True(Achieved(EnumGameCenterAchievemnetId.Achievement_Prop_Inspect1));
        Assert.False(Achieved(EnumGameCenterAchievemnetId.Achievement_Prop_Inspect2));

        // A new session starts with an empty client; the main menu reports the saved achievements again.
        Restart();
        Launch();
        Assert.True(Achieved(EnumGameCenterAchievemnetId.Achievement_Prop_Inspect1));
        Assert.True(Printed("[steam] leaderboard Leaderboard_TotalScan: score 0"));
    }

    [Fact]
    public void ACloudSaveThenLoadRestoresTheSave()
    {
        Launch();
        bool? loaded = null;
        SavedGamesController.Instance.LoadFromCloud(ok => loaded = ok);
        Assert.False(loaded);

        SaveInfoManager.Instance.playerInfo.renameStarCount = 3;
        bool? saved = null;
        SavedGamesController.Instance.SaveToCloud(ok => saved = ok);
        Assert.True(saved);

        SaveInfoManager.Instance.playerInfo.renameStarCount = 0;
        SaveInfoManager.Instance.SaveGame();
        SavedGamesController.Instance.LoadFromCloud(ok => loaded = ok);
        Assert.True(loaded);
        Assert.Equal(3, SaveInfoManager.Instance.playerInfo.renameStarCount);
        Restart();
        Launch();
        Assert.Equal(3, SaveInfoManager.Instance.playerInfo.renameStarCount);
        // The cloud copy is still there in a later launch.
        loaded = null;
        SavedGamesController.Instance.LoadFromCloud(ok => loaded = ok);
        Assert.True(loaded);
    }

    [Fact]
    public void OnceEventsAreSentOnceAcrossARestartAndTheRestartButtonClearsOnlyTheOnceSet()
    {
        const string firstLaunch = "GameAnalytics design:Game:FirstLaunch";
        const string propSelect = "GoogleAnalytics event:Room_Prop:Select:R1_Bed";
        Launch();
        AnalyticManager.Instance.SendRoomProp("R1_Bed");
        AnalyticManager.Instance.SendRoomProp("R1_Bed");
        Assert.Equal(1, Count(firstLaunch));
        Assert.Equal(1, Count(propSelect));
        SaveInfoManager.Instance.SaveGame();
        // The analytics info is saved when the window loses focus, as on a pause.
        Do("pause");

        Restart();
        Launch();
        AnalyticManager.Instance.SendRoomProp("R1_Bed");
        Assert.Equal(1, Count(firstLaunch));
        Assert.Equal(1, Count(propSelect));

        Do("click restartBtn", "click confirmBtnYes", "wait 3");
        AnalyticManager.Instance.SendRoomProp("R1_Bed");
        Assert.Equal(1, Count(firstLaunch));
        Assert.Equal(2, Count(propSelect));
    }

    [Fact]
    public void TheRemoteSettingIsAppliedAtLaunchAndKeptOnAFailure()
    {
        web.Reply(200, "{\"PC\":{\"surveyShowPercent\":50}}");
        Launch();
        Assert.Equal(new[] { ConstValue.SETTING_LINK }, web.Requests);
        Assert.Equal(50f, GameSettingController.Instance.surveyShowPercent);

        foreach ((int status, string body) in new[] { (404, "{\"PC\":{\"surveyShowPercent\":5}}"), (200, "{\"PC\":"),
            (200, "{\"Mobile\":{\"surveyShowPercent\":5}}") })
        {
            web.Reply(status, body);
            GameSettingController.Instance.Initialize();
            EngineHost.RunFor(0.2f);
            Assert.Equal(50f, GameSettingController.Instance.surveyShowPercent);
        }
        Assert.Equal(4, web.Requests.Count);

        // A request already answered when it is handed in still calls back.
        WWW done = new WWW(ConstValue.SETTING_LINK);
        EngineHost.RunFor(0.2f);
        int answer = -1;
        HttpManager.Instance.SendRequest(done, (code, text) => answer = code);
        EngineHost.RunFor(0.2f);
        Assert.Equal(200, answer);
    }

    [Fact]
    public void RegisterAndRedeemPassOnlyAGoodAnswerMadeOutForThisDevice()
    {
        Launch();
        string device = SaveInfoManager.Instance.DeviceId;
        string good = JsonConvert.SerializeObject(new { Device = device, Token = "T1", Items = new[] { "FULL_GAME" } });
        string other = JsonConvert.SerializeObject(new { Device = "D2", Token = "T1", Items = new[] { "FULL_GAME" } });

        web.Reply(200, good);
        Assert.Equal("FULL_GAME", Redeem("ABC123"));
        Assert.Equal(string.Format(ConstValue.REDEEM_EXCHANGE_LINK, device, "ABC123"), web.Requests.Last());
        Assert.Equal("ok", Register());
        Assert.Equal(string.Format(ConstValue.REGISTER_LINK, device), web.Requests.Last());
        Assert.True(Printed("[url] " + string.Format(ConstValue.REDEEM_CLAIM_LINK, device, "T1")));

        foreach ((int status, string body) in new[] { (200, other), (500, good), (200, "<html>") })
        {
            web.Reply(status, body);
            Assert.Equal("fail", Redeem("ABC123"));
            Assert.Equal("fail", Register());
        }
    }

    private static string Redeem(string code)
    {
        string result = null;
        ProductManager.SendRedeemCode(code, r => result = string.Join(",", r.Items), () => result = "fail");
        EngineHost.RunFor(0.2f);
        return result;
    }

    private static string Register()
    {
        string result = null;
        ProductManager.SendRegister(() => result = "ok", () => result = "fail");
        EngineHost.RunFor(0.2f);
        return result;
    }
}

/// <summary>
/// A web server on 127.0.0.1 (a free port) set as GAME_HTTP_PROXY while it lives: every request of the
/// game comes to it in proxy form (the full URL) and gets the one answer set by Reply; the URLs asked
/// are kept in Requests.
/// </summary>
public sealed class LocalWeb : IDisposable
{
    public readonly List<string> Requests = new List<string>();
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private int status = 404;
    private string body = "";

    public LocalWeb()
    {
        listener.Start();
        Environment.SetEnvironmentVariable("GAME_HTTP_PROXY", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(Serve);
    }

    public void Reply(int status, string body)
    {
        this.status = status;
        this.body = body;
    }

    private async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                lock (Requests) Requests.Add(requestLine.Split(' ').ElementAtOrDefault(1));
                byte[] content = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes(string.Format(
                    "HTTP/1.1 {0} {1}\r\nContent-Type: application/json\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                    status, (HttpStatusCode)status, content.Length));
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }
    }

    public void Dispose()
    {
        listener.Stop();
        Environment.SetEnvironmentVariable("GAME_HTTP_PROXY", null);
    }
}
