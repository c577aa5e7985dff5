using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player profiles, kept in PlayerPrefs as one list of names.
/// </summary>
public static class ProfileManager
{
  private const string PROFILES_KEY = "Profiles";

  public static string[] GetProfilesList()
  {
    return PlayerPrefs.GetString(PROFILES_KEY, string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
  }

  /// <summary>
  /// A new profile may not take the name of one there is, in any case.
  /// </summary>
  public static string[] GetLowerForbiddenProfiles()
  {
    return GetProfilesList().Select(p => p.ToLower()).ToArray();
  }

  public static void CreateProfile(string a_name)
  {
    PlayerPrefs.SetString(PROFILES_KEY, string.Join("\n", GetProfilesList().Concat(new[] { a_name })));
  }

  public static void DeleteProfile(string a_name)
  {
    PlayerPrefs.SetString(PROFILES_KEY, string.Join("\n", GetProfilesList().Where(p => p != a_name)));
  }
}
