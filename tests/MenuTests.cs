/*
 * Drives the menu, tutorial, popups, settings and quit flow through a scripted Play session. Each
 * test seeds saved prefs as name=value strings, then runs waits, taps and key presses through Do.
 * It checks both the printed output Do returns and the current Screen text. Each test builds a new
 * Play, so prefs pass from one session to the next only by being handed in again, as the audio
 * test does when it relaunches with the saved counts.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayOnALaterLaunchStartsTheRunAtOnce()
    {
        // firstTime=11 marks a later launch, so the run starts without the swipe tutorial that a
        // fresh Play shows.
        var play = new Play("firstTime=11");
        string printed = play.Do("wait 2", "tap play", "wait 1.2");
        Assert.Contains("sound: music", printed);
        // After 1.2 s the music is already printed but the HUD is not up; 5.3 s more brings it on.
        Assert.DoesNotContain("Coins :", play.Screen);
        play.Do("wait 5.3");
        Assert.Contains("Coins : 0; Weapon : 0; Distance", play.Screen);
        Assert.Contains("pause_button", play.Screen);
        Assert.DoesNotContain("Swipe Right", play.Screen);
    }

    [Fact]
    public void SevenNextTapsGoThroughTheTutorialAndStartTheRun()
    {
        var play = new Play();
        play.Do("wait 2", "tap play", "wait 7.5");
        // Six next taps, each followed by a wait, reach the last tutorial page; the seventh tap
        // below starts the run with a positive speed.
        for (int i = 0; i < 6; i++) play.Do("tap next", "wait 1.1");
        Assert.Contains("all set   let's go..", play.Screen);
        Assert.Contains("Go;", play.Screen);
        play.Do("tap next", "wait 1");
        Assert.DoesNotContain("let's go", play.Screen);
        Assert.Contains("pause_button", play.Screen);
        Assert.True(Play.Player.speed > 0);
    }

    [Fact]
    public void EachPopupSlidesTheOthersAway()
    {
        var play = new Play("firstTime=11", "CoinCount=30", "WeaponCount=12");
        // Each popup tap replaces the previous popup's content rather than stacking it, so every
        // check pairs what appears with what vanished.
        Assert.Contains("settings, buynow, info, rate, more_games", play.Do("wait 2", "tap menu", "wait 1"));
        play.Do("tap settings", "wait 1");
        Assert.Contains("Coin Count : 30; Weapon Count : 12", play.Screen);
        Assert.Contains("music_on, sound_on, reset", play.Screen);
        play.Do("tap buynow", "wait 1");
        Assert.Contains("10 weapons for 25 coins", play.Screen);
        Assert.DoesNotContain("Coin Count", play.Screen);
        play.Do("tap info", "wait 1");
        Assert.Contains("throw weapons at spiders", play.Screen);
        Assert.DoesNotContain("weapons for", play.Screen);
    }

    [Fact]
    public void MusicAndSoundOffAreSavedByPlayAndRestored()
    {
        var play = new Play();
        play.Do("wait 2", "tap menu", "wait 1", "tap settings", "wait 1", "tap music_on", "tap sound_on");
        Assert.Contains("music_off, sound_off", play.Screen);
        // Escape brings up the quit question, no returns to the menu, and starting play with both
        // toggles off prints no sound line at all.
        string printed = play.Do("key Escape", "wait 1.5", "tap no", "wait 1.5", "tap play", "wait 3");
        Assert.DoesNotContain("sound:", printed);
        // Off is stored as 1, the same value the relaunch below seeds to restore both toggles.
        Assert.Equal(1, play.Pref("MusicCount"));
        Assert.Equal(1, play.Pref("SoundCount"));

        play = new Play("firstTime=11", "MusicCount=1", "SoundCount=1");
        play.Do("wait 2", "tap menu", "wait 1", "tap settings", "wait 1");
        Assert.Contains("music_off, sound_off", play.Screen);
        // Tapping sound_off turns sound back on, so that tap already plays its own button sound.
        Assert.Contains("sound: buttonTap", play.Do("tap sound_off"));
    }

    [Fact]
    public void ResetWipesThePrefsAndLaunchesAsAFirstLaunch()
    {
        var play = new Play("firstTime=11", "CoinCount=99", "bestScore=400");
        // Reset reloads the Game scene at once, leaving CoinCount and bestScore at 0 and
        // WeaponCount at 10; with firstTime gone, the next play shows the tutorial again.
        string printed = play.Do("wait 2", "tap menu", "wait 1", "tap settings", "wait 1", "tap reset");
        Assert.Contains("scene: Game", printed);
        Assert.Equal(0, play.Pref("CoinCount"));
        Assert.Equal(0, play.Pref("bestScore"));
        Assert.Equal(10, play.Pref("WeaponCount"));
        play.Do("wait 2", "tap play", "wait 7");
        Assert.Contains("Swipe Right", play.Screen);
    }

    [Fact]
    public void RateItAndMoreGamesOpenTheirAddresses()
    {
        var play = new Play();
        string printed = play.Do("wait 2", "tap menu", "wait 1", "tap rate", "tap more_games");
        // Both buttons open addresses with the same prefix, so exactly two matching open lines are
        // expected.
        Assert.Equal(2, printed.Split('\n').Count(l => l.StartsWith("open: http://www.kongregate.com/games/examplestudio/")));
    }

    [Fact]
    public void QuitAsksAndNoGoesBackWhereItWas()
    {
        var play = new Play();
        // Before the 2 s wait the quit button is not yet tappable.
        Assert.Contains("quit is not on screen", play.Do("tap quit"));
        play.Do("wait 2", "tap quit", "wait 1");
        Assert.Contains("Do you really want to quit?", play.Screen);
        play.Do("tap no", "wait 1.5");
        Assert.Contains("buttons: play, menu, level2, quit", play.Screen);
        play.Do("tap quit", "wait 1");
        Assert.Contains("quit", play.Do("tap yes"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeDoesWhatTheGameStateSays()
    {
        var play = new Play("firstTime=11");
        // Escape asks to quit on the menu and does nothing 2 s into a run. Once the HUD is up, it
        // pauses with timeScale 0, and a second Escape shows the pause buttons. After Game Over it
        // asks again, and no leaves Game Over in place.
        play.Do("wait 2", "key Escape", "wait 1");
        Assert.Contains("buttons: yes, no", play.Screen);
        play.Do("tap no", "wait 1.5", "tap play", "wait 2", "key Escape", "wait 1");
        Assert.DoesNotContain("yes", play.Screen);
        Assert.DoesNotContain("resume_button", play.Screen);
        play.Do("wait 4", "key Escape");
        Assert.Contains("resume_button", play.Screen);
        Assert.Equal(0, Time.timeScale);
        play.Do("key Escape", "wait 1");
        Assert.Contains("buttons: add_weapon, resume_button", play.Screen);
        play.Do("tap resume_button", "wait 8");
        Assert.Contains("Game Over", play.Screen);
        play.Do("key Escape", "wait 1");
        Assert.Contains("buttons: yes, no", play.Screen);
        play.Do("tap no", "wait 1");
        Assert.Contains("Game Over", play.Screen);
    }
}
