/*
 * Checks localized text and fonts, language choice and the profile dialogs. LocalizeString
 * rewrites a text mesh from a phrase table loaded by LocalizationManager; the profile tests open
 * dialog prefabs from Resources/Controls, type and click through the UI stubs, step one frame for
 * each change to settle, and check ProfileManager's list and which dialogs remain.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalizationProfileTests : Host
{
  /// <summary>
  /// The key is the object's name: Title has a phrase and gets it, Other has none and shows its own
  /// name.
  /// </summary>
  static tk2dTextMesh Text(string name, string font)
  {
    GameObject go = Make(name);
    var mesh = go.AddComponent<tk2dTextMesh>();
    mesh.font = new tk2dFontData { name = font };
    go.AddComponent<LocalizeString>();
    return mesh;
  }

  static GameObject Open(string prefab) { return (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Controls/" + prefab)); }
  /// <summary>
  /// Instantiate names a copy with a (Clone) suffix, which is how the dialog is found again.
  /// </summary>
  static GameObject Find(string prefab) { return GameObject.Find(prefab + "(Clone)"); }
  static createProfileController Create() { return Find("CreateProfile").GetComponent<createProfileController>(); }

  static void Close(string prefab)
  {
    Assert.NotNull(Find(prefab));
    UnityEngine.Object.Destroy(Find(prefab));
    Engine.Step();
  }

  /// <summary>
  /// Either button must close the dialog after one frame.
  /// </summary>
  static void Delete(string profile, bool ok)
  {
    GameObject go = Open("DeleteProfile");
    go.SendMessage("SetProfile", profile);
    var d = go.GetComponent<deleteProfileController>();
    (ok ? d.okButton : d.cancelButton).SimulateClick();
    Engine.Step();
    Assert.Null(Find("DeleteProfile"));
  }

  [Fact]
  public void Localize()
  {
    // The German section also maps the font names Arial and Bold; only ArialDE exists under
    // Resources/Fonts, so Title's font is swapped and Other keeps Bold.
    File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "t.xml"), "<texts><language name='English'><phrase name='Title' text='Hi'/></language>" +
      "<language name='German'><phrase name='Title' text='Hallo'/><phrase name='Arial' text='ArialDE'/><phrase name='Bold' text='BoldDE'/></language></texts>");
    string fonts = Path.Combine(AppContext.BaseDirectory, "Resources", "Fonts");
    Directory.CreateDirectory(fonts);
    File.WriteAllText(Path.Combine(fonts, "ArialDE.json"), "{}");
    Assert.True(LocalizationManager.LoadLanguage("t", "German"));
    tk2dTextMesh title = Text("Title", "Arial"), other = Text("Other", "Bold");
    Engine.Step();
    Assert.Equal("Hallo", title.text);
    Assert.Equal("ArialDE", title.font.name);
    Assert.Equal("Other", other.text);
    Assert.Equal("Bold", other.font.name);
  }

  [Fact]
  public void Languages()
  {
    CultureInfo culture = CultureInfo.CurrentCulture;
    try
    {
      // Auto takes the language from the current culture, here German; the culture is put back in
      // finally because other tests share the process.
      CultureInfo.CurrentCulture = new CultureInfo("de-DE");
      PlayerPrefs.SetString("LANGUAGE", "Auto");
      LocalizationManager.GetInstance();
      Assert.Equal("German", LocalizationManager.currentLanguage);
      // No German section: English is loaded instead.
      Assert.NotNull(GameObject.Find("Localization manager English"));
      PlayerPrefs.SetString("LANGUAGE", "English");
      LocalizationManager.LoadLanguageAuto();
      Assert.Equal("English", LocalizationManager.currentLanguage);
    }
    finally
    {
      CultureInfo.CurrentCulture = culture;
    }
    // An unknown key gives the key back; a later SetText replaces an earlier one.
    Assert.Equal("Nope", LocalizationManager.GetText("Nope"));
    LocalizationManager.SetText("Nope", "Yes");
    LocalizationManager.SetText("Nope", "Si");
    Assert.Equal("Si", LocalizationManager.GetText("Nope"));
    // A missing file reports false and logs its name.
    Assert.False(LocalizationManager.LoadLanguage("none", "English"));
    Assert.Contains("none.xml file not found", Log);
    // Android reads the file through WWW; the new table drops the set text.
    Application.platform = RuntimePlatform.Android;
    Assert.True(LocalizationManager.LoadLanguage("languages", "English"));
    Assert.Equal("Nope", LocalizationManager.GetText("Nope"));
  }

  [Fact]
  public void FirstStart()
  {
    GameObject button = Make("Profile", null, typeof(ButtonSelectProfile));
    Engine.Step();
    createProfileController c = Create();
    // With no profiles the button opens CreateProfile filled with the system user name and no
    // Cancel.
    Assert.Equal(Environment.UserName, c.editBox.Text);
    Assert.False(c.cancelButton.gameObject.activeSelf);
    Assert.True(c.cancelDisabled.gameObject.activeSelf);
    Assert.True(c.okButton.gameObject.activeSelf);
    // An empty name swaps OK for its disabled twin.
    c.editBox.SimulateTyping("");
    Assert.False(c.okButton.gameObject.activeSelf);
    Assert.True(c.okDisabled.gameObject.activeSelf);
    c.editBox.SimulateTyping("Ann");
    c.okButton.SimulateClick();
    Engine.Step();
    Assert.Equal(new[] { "Ann" }, ProfileManager.GetProfilesList());
    Assert.Null(Find("CreateProfile"));
    // Once a profile exists the same button opens SelectProfile instead.
    button.SendMessage("OnButtonPressed");
    Assert.NotNull(Find("SelectProfile"));
  }

  [Fact]
  public void UsernameLabel()
  {
    GameObject profile = Make("Profile", Make("Standalone").transform, typeof(ButtonSelectProfile));
    tk2dTextMesh label = Make("Username", profile.transform, typeof(tk2dTextMesh), typeof(Username)).GetComponent<tk2dTextMesh>();
    Engine.Step();
    createProfileController c = Create();
    c.editBox.SimulateTyping("Mira");
    c.okButton.SimulateClick();
    Engine.Step();
    // Username shows the new profile's name and is emptied when that profile is deleted.
    Assert.Equal("Mira", label.text);
    Delete("Mira", true);
    Assert.Equal("", label.text);
  }

  [Fact]
  public void TakenName()
  {
    ProfileManager.CreateProfile("Ann");
    Open("CreateProfile");
    Engine.Step();
    createProfileController c = Create();
    // Names are compared ignoring case, so aNN clashes with Ann.
    c.editBox.SimulateTyping("aNN");
    Assert.False(c.okButton.gameObject.activeSelf);
    c.editBox.SimulateTyping("Anna");
    Assert.True(c.okButton.gameObject.activeSelf);
  }

  [Fact]
  public void DeleteProfile()
  {
    ProfileManager.CreateProfile("Ann");
    ProfileManager.CreateProfile("Bob");
    Delete("Ann", false);
    Assert.Equal(2, ProfileManager.GetProfilesList().Length);
    // Closing the delete dialog, by Cancel or OK, leaves SelectProfile open while profiles remain;
    // it is closed by hand each time.
    Close("SelectProfile");
    Delete("Ann", true);
    Assert.Equal(new[] { "Bob" }, ProfileManager.GetProfilesList());
    Assert.Null(Find("CreateProfile"));
    Close("SelectProfile");
    // Deleting the last profile opens CreateProfile without Cancel instead of SelectProfile.
    Delete("Bob", true);
    Assert.Empty(ProfileManager.GetProfilesList());
    Assert.Null(Find("SelectProfile"));
    Assert.False(Create().cancelButton.gameObject.activeSelf);
  }
}
