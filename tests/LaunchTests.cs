/*
 * Checks the first launch and later ones: the prefs defaults are written and kept, the menu camera
 * moves, the tutorial follows Play on a first launch, and SlijmSmoother works as checked in its
 * own test.
 */
using Scamp.Slijm;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchWritesDefaultsAndALaterLaunchKeepsTheCounts()
    {
        var play = new Play();
        Assert.Equal(11, play.Pref("firstTime"));
        Assert.Equal(0, play.Pref("CoinCount"));
        Assert.Equal(10, play.Pref("WeaponCount"));
        var start = Engine.Find("Main Camera").transform.position;
        play.Do("wait 4");
        var camera = Engine.Find("Main Camera").transform.position;
        // Within 4 s the camera covers more than half the way from its starting place to the menu
        // view point.
        Assert.True(Vector3.Distance(camera, new Vector3(0, 11.3f, -191.6f)) < Vector3.Distance(start, new Vector3(0, 11.3f, -191.6f)) / 2);
        Assert.Contains("buttons: play, menu, level2, quit", play.Screen);

        play = new Play("firstTime=11", "CoinCount=42", "WeaponCount=7");
        play.Do("wait 1");
        Assert.Equal(42, play.Pref("CoinCount"));
        Assert.Contains("Coin Count : 42", play.Do("wait 1", "tap menu", "wait 1", "tap settings", "wait 1"));
    }

    [Fact]
    public void SmootherAddsPerAxisClampsAndDecays()
    {
        var s = new SlijmSmoother(new Vector3(1, 0, 0.5f), 0.2f);
        s.SpeedUp(new Vector3(3, 1, 1));
        Vector3 v = s.Update();
        // Expected: x at 1 ignores the speed-up of 3, y stays 0, and each Update scales by 0.8 (1
        // → 0.8 → 0.64, 0.5 → 0.4).
        Assert.Equal(0.8f, v.x, 3);
        Assert.Equal(0f, v.y, 3);
        Assert.Equal(0.4f, v.z, 3);
        Assert.Equal(0.64f, s.Update().x, 3);
    }

    [Fact]
    public void PlayOnAFirstLaunchBringsTheTutorial()
    {
        var play = new Play();
        play.Do("wait 2");
        Assert.Contains("buttons: play, menu, level2, quit", play.Screen);
        play.Do("tap play", "wait 7");
        Assert.Contains("Swipe Right to turn or move right", play.Screen);
        Assert.Contains("Coins : 0; Weapon : 10", play.Screen);
    }
}
