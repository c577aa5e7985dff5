/*
 * Checks remote configuration, ad managers, trial and full-version behaviour, the select-app
 * button and rating. The remote test serves one encrypted script through a local HTTP proxy and
 * then runs it again from the cache; the other tests reset static state, act through SendMessage
 * and stubs, and check chances, alphas, the log and which objects survive.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class TrialAdsRemoteTests : Host
{
  // Clicks and runs frames until the dump ends; gives the log of this click.
  string Click(GameObject go)
  {
    // Only log text written after this point is searched, so an earlier dump can't end the wait;
    // 500 frames 10 ms apart allow for the download.
    int n = Log.Length;
    go.SendMessage("OnMouseDown");
    for (int i = 0; i < 500 && !Log.Substring(n).Contains("Filed : publicString"); i++)
    {
      Engine.Step();
      Thread.Sleep(10);
    }
    return Log.Substring(n);
  }

  [Fact]
  public void RemoteConfig()
  {
    // The script mixes an unknown member, a call, a commented-out call that must not run, a field,
    // a private string set with ':', a property and a TrialManager static.
    string req = "", body = Kea.RemoteControl.Encrypt("RemoteControlTest.nope=1\nRemoteControlTest.Test();\n// RemoteControlTest.Test();\n"
      + "RemoteControlTest.publicInt=7\nRemoteControlTest._privateString:p\nRemoteControlTest.IntProperty=9\nTrialManager.AdColony_Store=s9");
    // Port 0 lets the system pick a free port; the task answers one request and records it.
    var l = new TcpListener(IPAddress.Loopback, 0);
    l.Start();
    Task.Run(() =>
    {
      using (var c = l.AcceptTcpClient())
      {
        var s = c.GetStream();
        var b = new byte[4096];
        req = Encoding.ASCII.GetString(b, 0, s.Read(b));
        s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
      }
    });
    IWebProxy old = HttpClient.DefaultProxy;
    // Routing HttpClient through this proxy brings the request to the listener whatever host it
    // names; the old proxy is put back in finally.
    HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port);
    try
    {
      var go = Make("rc", null, typeof(RemoteControlTest));
      var rc = go.GetComponent<RemoteControlTest>();
      TrialManager.AdColony_Store = "";
      void Check(string log)
      {
        Assert.Equal((7, "p", 9, "s9"), (rc.publicInt, rc.StringProperty, rc.IntProperty, TrialManager.AdColony_Store));
        Assert.Equal(2, log.Split("Test invoked").Length);
        Assert.Contains("Member : nope not found", log);
        Assert.Contains("Filed : publicInt    System.Int32    Value : 7", log);
        Assert.Contains("Property : IntProperty    System.Int32    Value : 9", log);
      }
      Check(Click(go));
      Assert.StartsWith("GET http://config-host.example/remote.txt ", req);
      Assert.Equal(body, PlayerPrefs.GetString("cashedRemoteControlData"));

      // With the listener stopped and values cleared, a second click must reapply the cached
      // script without a download.
      l.Stop();
      rc.publicInt = rc.IntProperty = 0;
      rc.StringProperty = TrialManager.AdColony_Store = "";
      string log2 = Click(go);
      Check(log2);
      Assert.DoesNotContain("Downloaded", log2);
    }
    finally
    {
      HttpClient.DefaultProxy = old;
      l.Stop();
    }
  }

  [Fact]
  public void Ads()
  {
    MyUnityAdManager.init = MyAdColonyManager.init = MyCBManager.init = false;
    ChartBoostShow.nextShowTime = 0f;
    AdColony.shown.Clear();
    TrialManager.AdColony_App_ID = "";
    TrialManager.AdColony_Zone_ID = "z";
    TrialManager.Chartboost_AppId = TrialManager.Chartboost_App_Signature = "cb";
    // The Chartboost chance is set to 40 by script, then 0 directly; after Init it reads 40 again.
    Kea.RemoteControl.ExecuteScript("MyCBManager.chance=40", true);
    MyCBManager.chance = 0;
    var u = MyUnityAdManager.Instance;
    var a = MyAdColonyManager.Instance;
    var c = MyCBManager.Instance;
    MyAdManager[] all = { u, a, c, MyAdMobManager.Instance };
    Assert.Equal(new[] { 0, 0, 0, 0 }, all.Select(m => m.GetChance()));
    Assert.Equal(0f, u.SafeShowAds() + a.SafeShowAds());
    a.Init();
    TrialManager.AdColony_App_ID = "app";
    TrialManager.AdColony_Zone_ID = "";
    // AdColony needs both the app and the zone ID: with either empty its chance stays 0.
    a.Init();
    Assert.Equal(0, a.GetChance());

    TrialManager.AdColony_Zone_ID = "z";
    u.Init();
    a.Init();
    c.Init();
    Assert.Equal(new[] { 100, 100, 40, 0 }, all.Select(m => m.GetChance()));
    // Once initialised, Unity and AdColony report 100, Chartboost 40 and AdMob 0; SafeShowAds
    // returns 250 and 500, and zone z is shown.
    Assert.Equal((250f, 500f), (u.SafeShowAds(), a.SafeShowAds()));
    Assert.Equal(new[] { "z" }, AdColony.shown);
    TrialManager.AdColony_Zone_ID = "y";
    // A changed zone ID makes ShowAds fail; the next frame sets Chartboost's next show time to
    // 420.
    Assert.False(a.ShowAds());
    Engine.Step();
    Assert.Equal(420f, ChartBoostShow.nextShowTime);
  }

  static RemoveAdsButton Button()
  {
    var g = Make("RemoveAdsButton");
    var r = g.AddComponent<RemoveAdsButton>();
    r.icon = Sprite(g);
    return r;
  }

  static GameObject[] Objs()
  {
    return new[] { Make("d", null, typeof(destroyOnFullVersion)), Make("t", null, typeof(testTrial)), Make("buttonGift"), Make("buttonRateMyApp"),
      Make("buttonGiftBottom"), Make("buttonRateMyAppBottom"), Make("g", null, typeof(giftSelector)), Make("w", null, typeof(welcomeMessage)) };
  }

  [Fact]
  public void Trial()
  {
    // Statics stay set between tests in one process, so reflection clears Purchaser's private
    // flags.
    foreach (string f in new[] { "initialized", "initializing" })
      typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    TrialManager.needToShowAd = true;
    var b = Button();
    var free = Make("f", null, typeof(RemoveAdsFreeButton));
    var checker = Make("c", null, typeof(RemoveAdsChecker));
    var s = Objs();
    Engine.Step();
    // In trial the icon starts at 0.5 and is full 1.2 s after a press; a second press tries the
    // purchase, which fails.
    Assert.Equal(0.5f, b.icon.color.a);
    b.SendMessage("OnButtonPressed");
    Engine.Run(1.2f);
    Assert.Equal(1f, b.icon.color.a);
    b.SendMessage("OnButtonPressed");
    Engine.Step();
    Assert.Contains("purchase of removeads failed", Log);
    Assert.DoesNotContain("not initialized", Log);
    Assert.DoesNotContain("check ", Log);
    Assert.True(TrialManager.IsTrial() && b && !free && checker);
    // In trial only the two Bottom buttons are removed.
    Assert.Equal(new[] { true, true, true, true, false, false, true, true }, s.Select(o => o != null));

    Engine.Reset();
    // Once paid, the button removes itself on press; with ads off, a new one is gone after one
    // frame.
    Store.MarkPaid("removeads");
    b = Button();
    Engine.Step();
    b.SendMessage("OnButtonPressed");
    Engine.Step();
    Assert.False(b);
    TrialManager.needToShowAd = false;
    s = Objs();
    b = Button();
    Engine.Step();
    TrialManager.needToShowAd = true;
    Assert.False(b);
    // In the full version the Bottom buttons and giftSelector stay; the other five objects are
    // removed.
    Assert.Equal(new[] { false, false, false, false, true, true, true, false }, s.Select(o => o != null));
  }

  [Fact]
  public void SelectApp()
  {
    var s = Sprite(Make("s"), "x");
    Make("a", null, typeof(AlphaManager)).GetComponent<AlphaManager>().isVisibleOnStart = true;
    var b = Make("b", null, typeof(SelectAppButton));
    Engine.Step();
    b.SendMessage("OnButtonPressed");
    Engine.Run(0.3f);
    // The sprite fades to about 0.4 after 0.3 s, and MainMenu is active by 0.6 s.
    Assert.InRange(s.color.a, 0.3f, 0.5f);
    Engine.Run(0.3f);
    Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    foreach (string e in new[] { "logEvent ReadRemoveAdsFree timed", "logEvent RemoveAdsFree", "endTimedEvent ReadRemoveAdsFree" })
      Assert.Contains("Flurry " + e, Log);
  }

  [Fact]
  public void Rating()
  {
    // Only a selection index above 2 opens the rating URL; both indexes disable the prompt and
    // return to MainMenu.
    foreach (int i in new[] { 2, 3 })
    {
      Engine.Reset();
      PlayerPrefs.DeleteAll();
      var r = Make("RateUs", null, typeof(RateUs), typeof(tk2dUIToggleButtonGroup));
      var rate = r.GetComponent<RateUs>();
      rate.group = r.GetComponent<tk2dUIToggleButtonGroup>();
      rate.group.SelectedIndex = i;
      r.SendMessage("RateMyApp");
      Engine.Step();
      Assert.Equal(i > 2 ? new[] { TrialManager.RateUsURL } : new string[0], Application.openedURLs);
      Assert.Equal((1, "MainMenu"), (PlayerPrefs.GetInt("RateUsDisabled"), SceneManager.GetActiveScene().name));
    }
    // With a Profile-tagged object present the button stays and nothing is rated; without it, a
    // press removes the button and sets Rated, and later buttons remove themselves.
    var p = Make("p");
    p.tag = "Profile";
    var b = Make("buttonRateMyApp", null, typeof(buttonRateMyApp));
    Engine.Step();
    b.SendMessage("OnButtonPressed");
    Engine.Step();
    Assert.True(b && PlayerPrefs.GetInt("Rated") == 0);
    p.tag = "Untagged";
    b.SendMessage("OnButtonPressed");
    Engine.Step();
    Assert.False(b);
    Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
    Engine.Reset();
    b = Make("buttonRateMyApp", null, typeof(buttonRateMyApp));
    Engine.Step();
    Assert.False(b);
  }
}
