/*
 * Exercises the running game through the same Play session, mostly starting from Running(). It
 * reads state from Player, PlayerController, GameManager and GameData statics alongside the
 * printed output. Until advances the session until its condition holds and returns what was
 * printed meanwhile. This lets tests stop at set track positions, such as z past -95, instead of
 * guessing wait times. ToTheMover chains two boosts to reach block 2's mover for the turn test.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RunTests
{
    /// <summary>
    /// Indexes Player.blocks directly; at the start Block(2) is already placed at (0, 0.05, 20).
    /// </summary>
    static GameObject Block(int i) => Player.blocks[i];

    [Fact]
    public void TheRunSpeedsUpTowardMaxSpeedAndTheDistanceGrows()
    {
        var play = Running();
        float speed = Player.speed;
        int distance = Player.GetDistaceTravelled();
        play.Do("wait 1");
        // One second of running must add at least 1 to speed without passing maxSpeed and more
        // than 15 to the distance.
        Assert.InRange(Player.speed, speed + 1, Player.maxSpeed);
        Assert.True(Player.GetDistaceTravelled() > distance + 15);
        // The HUD shows the distance divided by 2.5 and truncated, so 103 travelled reads Distance
        // 41.
        Assert.Contains("Distance " + (int)(Player.GetDistaceTravelled() / 2.5f), play.Screen);
    }

    [Fact]
    public void ArrowsAndSwipesMoveOneLaneWhereThereIsOne()
    {
        var play = Running();
        Assert.Contains("sound: swipe", play.Do("key RightArrow", "wait 0.3"));
        // A lane step moves x more than 4 off the centre, and stepping back lands within 1 of 0.
        Assert.True(P.position.x > 4);
        Assert.Contains("sound: swipe", play.Do("swipe left", "wait 0.3"));
        Assert.InRange(P.position.x, -1, 1);
        play.Do("key LeftArrow", "wait 0.3");
        Assert.True(P.position.x < -4);
        play.Do("swipe right", "wait 0.3");
        Assert.InRange(P.position.x, -1, 1);
        Assert.True(Engine.Find("player").activeInHierarchy && !PlayerController._playerDown);
    }

    [Fact]
    public void ASwipeTowardNoLaneLeavesTheTrackAndEndsTheGame()
    {
        var play = Running();
        // A right swipe from the right lane goes past the track and prints fall Downl with no
        // swipe sound after it. The player then drops below y 0.9 beyond x 8, the camera turns
        // forward, and the dummy ends up more than 2 ahead in z.
        string printed = play.Do("key RightArrow", "wait 0.3", "swipe right", "wait 1");
        Assert.Contains("fall Downl", printed);
        Assert.DoesNotContain("sound: swipe\n", printed.Substring(printed.IndexOf("fall Downl")));
        Assert.Contains("sound: playerDown", printed);
        Assert.True(P.position.y < 0.9f && P.position.x > 8);
        Assert.True(GameManager._cameraForward);
        Assert.True(Engine.Find("player_dummy").transform.position.z > P.position.z + 2);
    }

    [Fact]
    public void UpSpaceAndSwipeUpJumpAndThePlayerLands()
    {
        var play = Running();
        // All three inputs must give the same jump: above y 3 after 0.2 s, then grounded between
        // 1.7 and 1.9 after another 0.8 s, before the next input is tried.
        foreach (var jump in new[] { "key UpArrow", "key Space", "swipe up" })
        {
            Assert.Contains("sound: swipe (pitch 2)", play.Do(jump, "wait 0.2"));
            Assert.True(P.position.y > 3);
            play.Do("wait 0.8");
            Assert.True(Get<CharacterController>("player").isGrounded);
            Assert.InRange(P.position.y, 1.7f, 1.9f);
        }
    }

    [Fact]
    public void DownAndSwipeDownSlideForASecond()
    {
        var play = Running();
        var cc = Get<CharacterController>("player");
        foreach (var slide in new[] { "key DownArrow", "swipe down" })
        {
            Assert.Contains("sound: rockSlide", play.Do(slide, "wait 0.3"));
            // The slide cuts the controller height to 0.08 and shows the particle, then after
            // about a second restores height 0.17 with center y 0.08.
            Assert.Equal(0.08f, cc.height);
            Assert.True(Engine.Find("particle_1").activeSelf);
            play.Do("wait 0.8");
            Assert.Equal(0.17f, cc.height);
            Assert.Equal(0.08f, cc.center.y);
        }
    }

    /// <summary>Boosts over block 0 and the next one (block 2, a right turn) to its mover.</summary>
    internal static Play ToTheMover(params string[] prefs)
    {
        var play = Running(prefs);
        play.Do("tap boost");
        // Each boost is waited out until the player is back below y 2 past the target z. The
        // second boost is tapped 0.5 s after landing beyond z 40 and ends on the mover past z 185.
        play.Until(() => P.position.z > 40 && P.position.y < 2);
        play.Do("wait 0.5", "tap boost");
        play.Until(() => P.position.z > 185 && P.position.y < 2);
        return play;
    }

    [Fact]
    public void ASwipeOnAMoverTurnsOntoTheSidePathAndTheNextBlockFollowsIt()
    {
        var play = ToTheMover();
        Assert.True(Block(2).activeSelf && PlayerController._onMover);
        // On the mover a left swipe faces N and a right swipe faces E, printing the side path
        // collider. Facing E means yaw 90 with z held at 192.
        play.Do("swipe left", "wait 0.2");
        Assert.Equal("N", PlayerController.currentDirection);
        Assert.Contains("path_collider side_path", play.Do("swipe right", "wait 0.2"));
        Assert.Equal("E", PlayerController.currentDirection);
        Assert.Equal(90, P.eulerAngles.y, 1);
        Assert.Equal(192, P.position.z, 1);
        play.Until(() => P.position.x > 60);
        // Past x 60, exactly one other block is active, turned to yaw 90 and placed at (203, 0,
        // 192). A left swipe there leaves the track and the player falls past z 196.
        var next = Player.blocks.Single(b => b.activeSelf && b != Block(2));
        Assert.Equal(90, next.transform.eulerAngles.y, 1);
        Assert.Equal(new Vector3(203, 0, 192), next.transform.position);
        Assert.Contains("fall Downl", play.Do("swipe left", "wait 1"));
        Assert.True(PlayerController._playerDown && P.position.z > 196);
    }

    [Fact]
    public void LeavingAnExitPlacesTheNextBlockAndEnteringItRetiresTheOneBehind()
    {
        var play = Running();
        Assert.Equal(new Vector3(0, 0.05f, 20), Block(2).transform.position);
        // Four coin_1 objects are active at start. Passing z 24 deactivates block 0 and sets
        // blockCount to 1. It also removes the active coin_0 and spider_front_0 objects, while
        // spider_front_1 stays active.
        Assert.Equal(4, Engine.All.Count(g => g.activeInHierarchy && g.tag == "coin_1"));
        play.Do("tap boost");
        play.Until(() => P.position.z > 24);
        Assert.False(Block(0).activeSelf);
        Assert.Equal(1, GameData.blockCount);
        Assert.DoesNotContain(Engine.All, g => g.tag == "coin_0" && g.activeInHierarchy);
        Assert.DoesNotContain(Engine.All, g => g.tag == "spider_front_0" && g.activeInHierarchy);
        Assert.Contains(Engine.All, g => g.tag == "spider_front_1" && g.activeInHierarchy);
    }

    [Fact]
    public void RunningThroughACoinCountsItAndHidesIt()
    {
        var play = Running();
        var coin = Engine.All.First(g => g.tag == "coin_0" && g.activeInHierarchy);
        // Coins spin in place, so the yaw differs after 0.1 s.
        var spin = coin.transform.eulerAngles.y;
        play.Do("wait 0.1");
        Assert.NotEqual(spin, coin.transform.eulerAngles.y);
        // Each of the four coins before z -95 prints exactly one coin sound, adds to the HUD count
        // and is hidden.
        string printed = play.Until(() => P.position.z > -95);
        Assert.Equal(4, printed.Split('\n').Count(l => l == "sound: coin"));
        Assert.Contains("Coins : 4", play.Screen);
        Assert.False(coin.activeSelf);
    }

    [Fact]
    public void TheCameraFollowsTheDummyAtTheMarkedHeights()
    {
        var play = Running();
        Assert.True(Get<SmoothFollow2>("Main Camera").enabled);
        // The check point before z -100 sets the dummy height to 2, and the next marker by z -85
        // sets it to 4. Half a second later the dummy sits between y 6 and 8, with the camera 3 to
        // 15 behind the player and centred on x 0.
        Assert.Contains("Check Point", play.Until(() => P.position.z > -100));
        Assert.Equal(2, Get<PlayerDummy>("player_dummy").GetHeight());
        play.Until(() => P.position.z > -85);
        Assert.Equal(4, Get<PlayerDummy>("player_dummy").GetHeight());
        play.Do("wait 0.5");
        var cam = Engine.Find("Main Camera").transform.position;
        Assert.InRange(Engine.Find("player_dummy").transform.position.y, 6, 8);
        Assert.InRange(P.position.z - cam.z, 3, 15);
        Assert.Equal(0, cam.x, 1);
    }

    [Fact]
    public void TheChasingSpiderDropsInFollowsComesCloserAtAPathEdgeAndStopsOnTouch()
    {
        // Without Running, the spider starts at z -216 above the track and is past -150 after 5 s
        // more.
        var play = new Play("firstTime=11", "WeaponCount=10");
        var spider = Engine.Find("Spider").transform;
        play.Do("wait 2", "tap play", "wait 2");
        Assert.Equal(-216, spider.position.z);
        Assert.InRange(spider.position.y, 1.5f, 9.9f);
        play.Do("wait 5");
        Assert.True(spider.position.z > -150);
        play.Until(() => P.position.z > -80);
        // A click at the screen point hits with a weapon. By z -24 the stumble animation plays and
        // speed stays under 23. Once the spider touches the player, its position no longer
        // changes.
        Assert.Contains("sound: weaponHit", play.Do("click 480 320", "wait 0.3"));
        play.Until(() => P.position.z > -24);
        Assert.True(Get<Animator>("player").GetCurrentAnimatorStateInfo(0).IsName("player_stabling"));
        Assert.True(Player.speed < 23);
        play.Until(() => PlayerController._playerTouchedByFollowingSpider);
        var stopped = spider.position;
        play.Do("wait 1");
        Assert.Equal(stopped, spider.position);
    }

    [Fact]
    public void ToxicGasPlaysTheStumble()
    {
        var play = Running();
        play.Do("tap boost");
        // The gas line, printed before z -10 while boosting, comes with the stumble animation.
        Assert.Contains("Toxis gas ", play.Until(() => P.position.z > -10));
        Assert.True(Get<Animator>("player").GetCurrentAnimatorStateInfo(0).IsName("player_stabling"));
    }

    [Fact]
    public void BoostFliesHighOverObstaclesUntilUnBoostAndThenWaitsThreeSeconds()
    {
        var play = Running();
        Assert.Contains("Boost", play.Do("tap boost", "wait 0.5"));
        // While boosting, the player holds y 15 at twice maxSpeed with dummy height 12, and prints
        // no playerDown up to z -40.
        Assert.Equal(15, P.position.y, 1);
        Assert.Equal(2 * Player.maxSpeed, Player.speed);
        Assert.Equal(12, Get<PlayerDummy>("player_dummy").GetHeight());
        Assert.DoesNotContain("playerDown", play.Until(() => P.position.z > -40));
        Assert.Contains("UnBoost", play.Do("wait 0.5"));
        // UnBoost recentres x and sets the dummy height to -1. A boost tap right after prints
        // nothing, and one works again only after 3 s.
        Assert.Equal(0, P.position.x, 1);
        Assert.Equal(-1, Get<PlayerDummy>("player_dummy").GetHeight());
        Assert.DoesNotContain("Boost", play.Do("tap boost"));
        play.Do("wait 3");
        Assert.Contains("Boost", play.Do("tap boost"));
    }
}
