/*
 * Checks the menu's helper behaviours: alpha fades, sliding, paged sliders, button offsets on wide
 * screens, sprite fitting, platform-specific objects, close and exit buttons, achievements and the
 * OBB download screen. Found lists which named objects still exist, in argument order, so one
 * string states what survived a frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuPlatformTests : Host
{
  static GameObject At(GameObject g, float x, float y = 0)
  {
    g.transform.position = new Vector3(x, y, 0);
    return g;
  }

  static float P(GameObject g) { return g.transform.position.x; }

  static string Found(params string[] names) { return string.Join(",", names.Where(n => GameObject.Find(n) != null)); }

  [Fact]
  public void AlphaFades()
  {
    var bg = Sprite(Make("BG"));
    var s = Sprite(Make("S"));
    var t = Make("T", s.transform, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
    var own = Sprite(Make("M", null, typeof(AlphaManager)));
    // The manager fades the other sprites and the text under S together: about 0.4 after 0.2 s,
    // full by 1.2 s.
    Engine.Run(0.2f);
    Assert.InRange(s.color.a, 0.3f, 0.5f);
    Assert.Equal(s.color.a, t.color.a);
    Engine.Run(1);
    Assert.Equal(1f, s.color.a);
    own.SendMessage("FadeOut");
    Engine.Run(0.26f);
    Assert.InRange(t.color.a, 0.4f, 0.6f);
    // FadeOut is halfway after 0.26 s; FadeOff drops S and its text to zero at once, while BG and
    // the manager's own sprite stay at 1.
    own.SendMessage("FadeOff");
    Assert.Equal(0f, s.color.a + t.color.a);
    Assert.Equal(2f, bg.color.a + own.color.a);
  }

  [Fact]
  public void SlideAway()
  {
    var s = Sprite(At(Make("S"), 1324, 1168));
    s.gameObject.AddComponent<slideObject>();
    Engine.Step();
    s.SendMessage("BeginSlide");
    Engine.Run(0.5f);
    Assert.Equal(new Vector3(1624, 1568, 0), s.transform.position);
    Assert.Equal(0f, s.color.a);
  }

  [Fact]
  public void SliderPages()
  {
    var sl = Make("Sl", null, typeof(sliderSelectStage));
    Make("P", sl.transform);
    Make("Q", sl.transform);
    var b = Make("B", null, typeof(menuSlideButton)).GetComponent<menuSlideButton>();
    b.slider = sl.GetComponent<sliderSelectStage>();
    Engine.Step();
    // Pages are 2048 wide: a negative dir moves to -2048, a second press there stays, a positive
    // dir returns to 0.
    foreach (var (dir, x) in new[] { (-5f, -2048f), (-5f, -2048f), (5f, 0f) })
    {
      b.dir = dir;
      b.SendMessage("OnButtonPressed");
      Engine.Run(1);
      Assert.Equal(x, P(sl));
    }
    // Prev within two frames of Next ends the Next tween.
    b.dir = -5f;
    b.SendMessage("OnButtonPressed");
    Engine.Step();
    Engine.Step();
    b.dir = 5f;
    b.SendMessage("OnButtonPressed");
    Engine.Run(1);
    Assert.Equal(0f, P(sl));
  }

  [Fact]
  public void PhoneButtons()
  {
    // Expected outward shift per screen: 283 at 1136x640, 107 at 960x640, none at 1024x768; left
    // movers go left, right movers right.
    foreach (var (w, h, d) in new[] { (1136, 640, 283f), (960, 640, 107f), (1024, 768, 0f) })
    {
      Screen.width = w;
      Screen.height = h;
      var l = At(Make("L", null, typeof(iPhoneButtonMover)), 500);
      var r = At(Make("R", null, typeof(iPhoneButtonMover)), 1500);
      Engine.Step();
      Assert.Equal(500 - d, P(l));
      Assert.Equal(1500 + d, P(r));
    }
  }

  [Fact]
  public void UpSize()
  {
    var s = Sprite(Make("S"));
    s.Collection.bounds = new Bounds(new Vector3(10, 0, 0), new Vector3(50, 20, 0));
    // Bounds 50x20 centred at x 10: scale is min(100/50, 100/20) = 2, and the sprite is shifted by
    // -10 x 2 = -20; 25x5 gives min(0.5, 0.25).
    s.SetUpSize(100, 100);
    Assert.Equal(new Vector3(2, 2, 1), s.transform.localScale);
    Assert.Equal(new Vector3(-20, 0, -0.05f), s.transform.localPosition);
    s.SetUpSize(25, 5);
    Assert.Equal(0.25f, s.transform.localScale.x);
  }

  [Fact]
  public void Platforms()
  {
    var c = Make("C", null, typeof(platformSpecificCreator)).GetComponent<platformSpecificCreator>();
    c.ios = Engine.Prefab("I");
    c.android = Engine.Prefab("A");
    c.standalone = Engine.Prefab("S");
    Make("Sel", null, typeof(platformSpecificSelector));
    Make("D", null, typeof(DestroyOnAndroid));
    Engine.Step();
    // On the platform left by Engine.Reset only the standalone prefab appears, and D is gone after
    // one frame.
    Assert.Equal("S(Clone)", Found("D", "I(Clone)", "A(Clone)", "S(Clone)"));
    // Every scene loaded from here on holds the three platform markers and a copy of the creator.
    Engine.sceneBuilder = n =>
    {
      foreach (string o in new[] { "Standalone", "iOS", "Android" })
        Make(o);
      UnityEngine.Object.Instantiate(c);
    };
    // The selector keeps the marker matching the platform, Linux keeps all three, and the creator
    // adds the matching prefab, standalone for Linux.
    var cases = new[] { (RuntimePlatform.IPhonePlayer, "iOS,I"), (RuntimePlatform.Android, "Android,A"),
      (RuntimePlatform.WindowsPlayer, "Standalone,S"), (RuntimePlatform.LinuxPlayer, "Standalone,iOS,Android,S") };
    foreach (var (p, left) in cases)
    {
      Application.platform = p;
      SceneManager.LoadScene("Menu");
      Engine.Run(0.04f);
      Assert.Equal(left, Found("Standalone", "iOS", "Android", "I(Clone)", "A(Clone)", "S(Clone)").Replace("(Clone)", ""));
    }
  }

  [Fact]
  public void Buttons()
  {
    var pop = Make("Pop");
    var b = Make("Ok", pop.transform, typeof(tk2dUIItem));
    // ButtonClose is added while Ok is inactive, so okButton is set before the object becomes
    // active; the click then destroys the parent Pop.
    b.SetActive(false);
    b.AddComponent<ButtonClose>().okButton = b.GetComponent<tk2dUIItem>();
    b.SetActive(true);
    b.GetComponent<tk2dUIItem>().SimulateClick();
    Engine.Step();
    Assert.True(pop == null);
    Make("X", null, typeof(buttonExit)).SendMessage("OnButtonPressed");
    Assert.True(Application.quitRequested);
  }

  [Fact]
  public void Achievements()
  {
    var icon = Sprite(Make("Icon"));
    var a = Make("A");
    a.AddComponent<AchievementsButton>().icon = icon;
    // Before any GameCenterNew exists a press shows nothing and the icon stays at 0.5; after one
    // is made, the press shows achievements at full alpha.
    for (int i = 0; i < 2; i++)
    {
      Engine.Run(0.5f);
      a.SendMessage("OnButtonPressed");
      Assert.Equal(i == 1, Social.achievementsShown);
      Assert.Equal(i == 1 ? 1f : 0.5f, icon.color.a);
      Make("GC", null, typeof(GameCenterNew));
    }
  }

  [Fact]
  public void ObbScreen()
  {
    // A temporary folder holds the OBB destination and a store with the file; both environment
    // variables are restored in finally.
    string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), path = Path.Combine(dir, "p"), store = Path.Combine(dir, "s");
    string[] keys = { "OBB_PATH", "OBB_STORE" };
    string[] old = keys.Select(Environment.GetEnvironmentVariable).ToArray();
    Directory.CreateDirectory(path);
    Directory.CreateDirectory(store);
    File.WriteAllText(Path.Combine(store, "main.18.com.example.slingshotpuzzle.obb"), "data");
    Engine.buildScenes = new System.Collections.Generic.List<string> { "Obb", "Game" };
    try
    {
      Environment.SetEnvironmentVariable(keys[0], null);
      Make("D", null, typeof(DownloadObbExample));
      Engine.Step();
      Assert.Equal("Use GooglePlayDownloader only on Android device!", GUI.drawn.Last());
      Application.platform = RuntimePlatform.Android;
      Engine.Step();
      Assert.Equal("External storage is not available!", GUI.drawn.Last());
      Environment.SetEnvironmentVariable(keys[0], path);
      Environment.SetEnvironmentVariable(keys[1], store);
      // Polls up to 500 frames, 5 ms apart, until Game at build index 1 is active; the OBB file
      // must then be in the OBB path.
      for (int i = 0; i < 500 && SceneManager.GetActiveScene().buildIndex != 1; i++)
      {
        Engine.Step();
        Thread.Sleep(5);
      }
      Assert.Equal("Game", SceneManager.GetActiveScene().name);
      Assert.True(File.Exists(Path.Combine(path, "main.18.com.example.slingshotpuzzle.obb")));
    }
    finally
    {
      for (int i = 0; i < 2; i++)
        Environment.SetEnvironmentVariable(keys[i], old[i]);
      Directory.Delete(dir, true);
    }
  }
}
