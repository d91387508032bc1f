/*
 * Drives whole runs through Play and checks a run's hazards and its menus: thrown weapons,
 * spiders, barrels, falling parts, game over, extra lives, pause and the weapon shop. Most tests
 * start from Running, which has the tutorial skipped and the run under way. They advance the game
 * with Until on the player's position and read results from printed lines, the last screen line,
 * saved prefs and the objects' state. Several tests start a second or third run in the same method
 * by replacing play, since each new Play puts the game's static fields back to their starting
 * values.
 */
using UnityEngine;
using Xunit;
using static Play;

public class HazardTests
{
    /// <summary>
    /// First component of type T among the children of the player's first block, in
    /// GetComponentsInChildren order.
    /// </summary>
    static T In0<T>() => Player.blocks[0].GetComponentsInChildren<T>()[0];
    /// <summary>
    /// A run counts as over once the playerDown sound has been printed.
    /// </summary>
    static bool Over(string printed) => printed.Contains("sound: playerDown");
    /// <summary>
    /// The first active object tagged spider_front_0 in Engine.All order, as its Spider component.
    /// </summary>
    static Spider Spider0 => Engine.All.First(g => g.tag == "spider_front_0" && g.activeInHierarchy).GetComponent<Spider>();

    [Fact]
    public void ATapOrControlThrowsAWeaponWhileThereIsOne()
    {
        var play = Running("WeaponCount=6");
        // A click counts as a throw: it plays the swipe sound at pitch 3 and takes the count from
        // 6 to 5.
        Assert.Contains("sound: swipe (pitch 3)", play.Do("click 300 200", "wait 0.1"));
        Assert.Contains("Weapon : 5", play.Screen);
        var thrown = Engine.All.Single(g => g.tag == "ninja_weapon" && g.activeInHierarchy).transform;
        // After 0.1 s the weapon is already more than 3 units ahead of the player along z.
        Assert.True(thrown.position.z > P.position.z + 3);
        Assert.True(Get<TweenAlpha>("weapon").enabled);
        // Control keys and clicks each throw, so these five inputs spend the remaining five
        // weapons: 5 - 5 = 0.
        play.Do("key RightControl", "key LeftControl", "click 10 10", "click 10 10", "key LeftControl");
        Assert.Contains("Weapon : 0", play.Screen);
        // At zero, further input plays no throw sound and the count stays at 0.
        Assert.DoesNotContain("pitch 3", play.Do("click 300 200", "key LeftControl"));
        Assert.Contains("Weapon : 0", play.Screen);
    }

    [Fact]
    public void ASpiderCrawlsOnItsFrontTriggerAWeaponKillsItAndItsTouchEndsTheGame()
    {
        var play = Running("WeaponCount=10", "CoinCount=600");
        var spider = Spider0;
        float z = spider.transform.position.z;
        play.Until(() => P.position.z > -68);
        play.Do("wait 0.1");
        // Once the player passes z -68, the spider has seen the player and moved towards lower z,
        // towards the player.
        Assert.True(spider._playerEnter && spider.transform.position.z < z);
        string printed = play.Do("key LeftControl", "wait 0.3");
        Assert.Contains("sound: weaponHit", printed);
        Assert.False(spider.gameObject.activeSelf);
        Assert.True(Engine.Find("spiderDead").activeSelf && Get<ParticleSystem>("spiderDead").isPlaying);
        // With the spider dead, running on to z -30 brings no game over.
        Assert.False(Over(play.Until(() => P.position.z > -30)));
        // Block 2's exit hands the dead spider to the next block; a new life leaves it there.
        play.Until(() => P.position.z > 85);
        play.Do("tap boost");
        // The boost carries the player past z 185; the y check waits until the player is back
        // below 2.
        play.Until(() => P.position.z > 185 && P.position.y < 2);
        play.Do("swipe right");
        play.Until(() => P.position.x > 60);
        Assert.True(spider.gameObject.activeSelf);
        var placed = spider.transform.position;
        play.Do("swipe left", "wait 1", "tap life", "wait 0.2");
        Assert.Equal(placed, spider.transform.position);

        // Without a throw, the spider ends the run while it is 0 to 3 units ahead of the player.
        play = Running();
        Assert.True(Over(play.Until(() => PlayerController._playerDown)));
        Assert.InRange(Spider0.transform.position.z - P.position.z, 0, 3);
    }

    [Fact]
    public void PassingASpiderInAnotherLaneItsBackTriggerTakesItAway()
    {
        var play = Running();
        var spider = Spider0;
        // Changing lane at z -60 takes the player past the spider, which is gone by z -35 with no
        // game over.
        play.Until(() => P.position.z > -60);
        play.Do("swipe left");
        play.Until(() => P.position.z > -35);
        Assert.False(spider.gameObject.activeSelf);
        Assert.False(PlayerController._playerDown);
    }

    [Fact]
    public void ABarrelSpinsSlidesBurstsOnAHitAndIsWholeAgain()
    {
        var play = Running("WeaponCount=10");
        var barrel = In0<WoodBarrel>();
        float spin = barrel.transform.localEulerAngles.y, z = barrel.transform.position.z;
        play.Do("key RightArrow", "wait 0.1");
        // The barrel's y rotation changes within 0.1 s.
        Assert.NotEqual(spin, barrel.transform.localEulerAngles.y);
        play.Until(() => P.position.z > -98);
        Assert.True(barrel.transform.position.z < z);
        string printed = play.Do("key LeftControl", "wait 0.3");
        Assert.Contains("sound: weaponHit", printed);
        Assert.DoesNotContain(Engine.All, g => g.tag == "ninja_weapon" && g.activeInHierarchy);
        // A hit bursts the barrel: its collider turns off and its first child's rigidbody stops
        // being kinematic, so the child falls.
        Assert.False(barrel.GetComponent<Collider>().enabled);
        Assert.False(barrel.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic);
        // By z -78 the barrel is whole again, its collider back on and its first child back at the
        // barrel's position.
        play.Until(() => P.position.z > -78);
        Assert.True(barrel.GetComponent<Collider>().enabled);
        Assert.Equal(barrel.transform.position, barrel.transform.GetChild(0).position);

        play = Running();
        play.Do("key RightArrow");
        Assert.True(Over(play.Until(() => PlayerController._playerDown)));
        // Moving into the barrel's lane with no throw ends the run 0 to 3 units short of the
        // barrel.
        Assert.InRange(In0<WoodBarrel>().transform.position.z - P.position.z, 0, 3);

        // Block 2 comes round again after block 1; a new life there leaves its barrel in it.
        play = RunTests.ToTheMover("CoinCount=600");
        play.Do("swipe right");
        play.Until(() => P.position.x > 60);
        play.Do("wait 0.5", "tap boost");
        play.Until(() => P.position.x > 430);
        // Past x 430, block 2 has been placed again with its x at 403.
        Assert.Equal(403, Player.blocks[2].transform.position.x);
        // The stand is the barrel's parent; its local position within block 2 is what the new life
        // must keep.
        var stand = Player.blocks[2].GetComponentsInChildren<WoodBarrel>()[0].transform.parent;
        play.Do("swipe left", "wait 0.3", "swipe left", "wait 1", "tap life", "wait 0.2");
        Assert.Equal(new Vector3(6, 0, 92), stand.localPosition);
    }

    [Fact]
    public void TheEnterPointDropsThePartsThePipeExplodesAndTheExitPointPutsThemBack()
    {
        var play = Running();
        // The pipe-breaking flag is already set when the run starts.
        Assert.True(GameManager._startPipeBreaking);
        var part = In0<BrokenCiver>().transform;
        var down = In0<DownFall>().transform;
        var pipe = In0<PipeExplosion>().GetComponent<Rigidbody>();
        string printed = play.Do("wait 0.5");
        Assert.Contains("sound: stoneFall", printed);
        // Within 0.5 s the stone-fall sound plays and both the part and the downfall object sit
        // between heights 2 and 3.
        Assert.InRange(part.position.y, 2, 3);
        Assert.InRange(down.position.y, 2, 3);
        Assert.True(pipe.useGravity);
        play.Do("tap boost");
        play.Until(() => P.position.z > -54);
        Assert.False(GameManager._startPipeBreaking);
        // Past z -54 the flag is cleared and both objects are back at their local rest positions.
        Assert.Equal(new Vector3(3, 0, -0.125f), part.localPosition);
        Assert.Equal(Vector3.zero, down.localPosition);
    }

    [Fact]
    public void ADownfallObjectAFallenPartOrADangerBoardEndsTheGame()
    {
        // Each case is (z at which to swipe, direction, z where the run should end): swiping right
        // past -86 must end the run between -79 and -75.
        foreach (var (at, way, z) in new[] { (-86f, "right", -76f), (-77f, "right", -66f), (-118f, "left", -88f) })
        {
            var play = Running();
            play.Until(() => P.position.z > at);
            play.Do("swipe " + way);
            Assert.True(Over(play.Until(() => PlayerController._playerDown)));
            Assert.InRange(P.position.z, z - 3, z + 1);
        }
    }

    [Fact]
    public void GameOverShowsTheScoresAndSavesTheCounts()
    {
        var play = Running("CoinCount=3", "WeaponCount=8", "bestScore=1000");
        play.Until(() => PlayerController._playerDown);
        // The camera's second audio source, the music, stops at game over.
        Assert.False(Engine.Find("Main Camera").GetComponents<AudioSource>()[1].isPlaying);
        play.Do("wait 1");
        int metres = (int)(Player.GetDistaceTravelled() / 2.5f);
        // Metres are the distance over 2.5, cut to an integer; the saved best of 1000 shows as
        // 1000 / 2.5 = 400 m.
        Assert.Contains("Game Over; " + metres + " m; Longest run : 400 m | buttons: replay, quit", play.Screen);
        // The run is expected to collect 4 coins, saved as 3 + 4 = 7; the weapon count is saved
        // unchanged.
        Assert.Equal(7, play.Pref("CoinCount"));
        Assert.Equal(8, play.Pref("WeaponCount"));
    }

    [Fact]
    public void ANewLifeCostsFiveHundredCoinsAndRunsOnFromTheCheckpoint()
    {
        var play = Running("CoinCount=600");
        play.Until(() => PlayerController._playerDown);
        play.Do("wait 1");
        Assert.Contains("buttons: add_weapon, life", play.Screen);
        // The slider shown with the life offer is between 0.2 and 0.5 a second after going down.
        Assert.InRange(Get<UISlider>("slider").value, 0.2f, 0.5f);
        play.Do("tap life", "wait 0.2");
        // 600 coins plus the 4 collected, less 500 for the life, leaves 104.
        Assert.Contains("Coins : 104", play.Screen);
        Assert.Equal(-112, P.position.z, 0);
        // The countdown shows 3 on resuming and 1 two seconds later; 1.5 s after that the player
        // runs again.
        Assert.Contains("; 3 |", play.Screen);
        play.Do("wait 2");
        Assert.Contains("; 1 |", play.Screen);
        play.Do("wait 1.5");
        Assert.True(Player.speed > 0 && !PlayerController._playerDown);
        Assert.Contains("pause_button", play.Screen);
        var dummy = Engine.Find("player_dummy").transform;
        play.Until(() => PlayerController._playerDown);
        float z = dummy.position.z;
        play.Do("wait 0.5");
        // At the next game over the dummy moves back along z by more than 1 within 0.5 s.
        Assert.True(dummy.position.z < z - 1);

        play = Running("CoinCount=600");
        play.Until(() => PlayerController._playerDown);
        // Leaving the life offer alone for 3.5 s ends in Game Over.
        play.Do("wait 3.5");
        Assert.Contains("Game Over", play.Screen);

        play = Running("CoinCount=400");
        play.Until(() => PlayerController._playerDown);
        play.Do("wait 0.1");
        // With 400 coins, below the 500 a life costs, no life button is offered.
        Assert.DoesNotContain("life", play.Screen);
        play.Do("wait 1");
        Assert.Contains("Game Over", play.Screen);
    }

    [Fact]
    public void PauseFreezesTheRunAndResumeCountsDown()
    {
        var play = Running();
        var music = Engine.Find("Main Camera").GetComponents<AudioSource>()[1];
        Assert.True(music.isPlaying);
        play.Do("tap pause_button");
        var at = P.position;
        play.Do("wait 1");
        // While paused, a second of waiting leaves the player where it was.
        Assert.Equal(at, P.position);
        Assert.False(music.isPlaying);
        Assert.Contains("buttons: add_weapon, resume_button", play.Screen);
        play.Do("tap resume_button");
        Assert.Contains("; 3 |", play.Screen);
        // The music plays again within 2.5 s of resuming.
        Assert.Contains("sound: music", play.Do("wait 2.5"));
        Assert.Contains("; 1 |", play.Screen);
        play.Do("wait 1");
        Assert.True(P.position.z > at.z + 5);
        Assert.Contains("pause_button", play.Screen);
    }

    [Fact]
    public void AddWeaponTradesThirtyCoinsForTenWeapons()
    {
        var play = Running("CoinCount=40", "WeaponCount=2");
        play.Do("tap add_weapon");
        // 40 - 30 = 10 coins and 2 + 10 = 12 weapons.
        Assert.Contains("Coins : 10; Weapon : 12; Distance", play.Screen);
        Assert.Contains("10 weapon added !", play.Screen);
        play.Do("wait 3");
        int coins = Player.GetCoinCount();
        play.Do("tap add_weapon");
        // With 10 coins, fewer than 30, the trade is refused and both counts stay as they were.
        Assert.Contains("Insufficient coin !", play.Screen);
        Assert.Equal(coins, Player.GetCoinCount());
        Assert.Equal(12, Player.GetWeaponCount());
    }

    [Fact]
    public void TheShopEnablesTheRowsThatTheCoinsBuy()
    {
        var play = new Play("firstTime=11");
        play.Do("wait 2", "tap menu", "wait 1", "tap buynow", "wait 1");
        // Each row r opens only when the coins exceed edges[r]; each edge is tried at e and e + 1,
        // so 24 closes row 0 and 25 opens it.
        int[] edges = { 24, 59, 119, 159, 199 };
        foreach (int coins in edges.SelectMany(e => new[] { e, e + 1 }))
        {
            Player.SetCoinCount(coins);
            play.Do("click 10 10");
            for (int row = 0; row < 5; row++)
            {
                bool open = coins > edges[row];
                Assert.Equal(open, Get<Collider>("row_" + row).enabled);
                Assert.Equal(open ? Color.white : Color.gray, Engine.Find("row_" + row).GetComponentInChildren<UISprite>().color);
            }
        }
        Player.SetCoinCount(100);
        play.Do("click 10 10");
        // 100 coins do not exceed row 2's edge of 119, so the tap finds it off screen and costs
        // nothing.
        Assert.Contains("row_2 is not on screen", play.Do("tap row_2"));
        Assert.Equal(100, Player.GetCoinCount());
        int weapons = Player.GetWeaponCount();
        play.Do("tap row_1");
        // Row 1 costs 60: 100 - 60 = 40 coins for 25 weapons. Then 40 no longer exceeds 59 and row
        // 1 closes.
        Assert.Equal(40, Player.GetCoinCount());
        Assert.Equal(weapons + 25, Player.GetWeaponCount());
        Assert.False(Get<Collider>("row_1").enabled);
    }

    [Fact]
    public void ReplayReloadsWithTheSavedCounts()
    {
        var play = Running("CoinCount=5", "WeaponCount=9");
        play.Until(() => PlayerController._playerDown);
        play.Do("wait 1.5");
        Assert.Contains("scene: Game", play.Do("tap replay"));
        play.Do("wait 2", "tap play", "wait 6.5");
        // The replayed run starts with 5 coins plus the 4 the first run collected, which were
        // saved at game over and reloaded.
        Assert.Contains("Coins : 9; Weapon : 9", play.Screen);
    }
}
