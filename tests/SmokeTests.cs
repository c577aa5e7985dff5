/*
 * Checks that the bundle ID string matches the expected app, version and platform.
 */
using UnityEngine;
using Xunit;

public class SmokeTests : Host
{
  [Fact]
  public void BuildIdentity()
  {
    Assert.Equal("SlingshotPuzzle.2.97.Android.", CurrentBundleVersion.ID);
  }
}
