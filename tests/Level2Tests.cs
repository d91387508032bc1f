/*
 * Loads the Level2 scene from the menu of a first launch, then checks it through clicks and key
 * holds. It covers the world buttons, which act only when press and release land on the same box,
 * pausing with the top-left square, the eased WASD movement of the player box, cameras that follow
 * only along z, and a viewport camera placed from two marker objects.
 */
using UnityEngine;
using Xunit;
using static Play;

public class Level2Tests
{
    static Play Level2()
    {
        // A fresh Play is a first launch; the level2 button needs no finished tutorial.
        var play = new Play();
        Assert.Contains("scene: Level2", play.Do("wait 2", "tap level2", "wait 0.2"));
        return play;
    }

    [Fact]
    public void TheLevel2ButtonLoadsTheSceneItNames()
    {
        Level2();
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Engine.Find("Reload"));
    }

    [Fact]
    public void WorldButtonsActOnlyWhenPressAndReleaseHitTheSameBox()
    {
        var play = Level2();
        // Press and release on different spots, as in a swipe, or a click on empty space neither
        // loads a scene nor quits.
        Assert.DoesNotContain("scene:", play.Do("swipe right", "click 100 100", "wait 0.1"));
        Assert.False(Engine.QuitRequested);
        // The button at 480,320 reloads Level2 and the one at 580,320 quits.
        Assert.Contains("scene: Level2", play.Do("click 480 320"));
        Assert.Contains("quit", play.Do("wait 0.1", "click 580 320"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheTopLeftSquarePausesAndResumesAndAReloadStartsUnpaused()
    {
        var play = Level2();
        var box = Engine.Find("player").transform;
        play.Do("click 10 630", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0, holding W leaves the box at z 0.
        play.Do("hold W 1");
        Assert.Equal(0, box.position.z);
        play.Do("click 60 590", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        // Pausing and then reloading gives a scene running at timeScale 1.
        play.Do("click 10 630", "wait 0.1", "click 480 320", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HoldingWasdMovesTheBoxAndItEasesOut()
    {
        var play = Level2();
        var box = Engine.Find("player").transform;
        play.Do("hold W 1");
        float z = box.position.z;
        // One second of W moves the box 0.5 to 1 along z; after release it coasts a further 0.01
        // to 0.2.
        Assert.InRange(z, 0.5f, 1);
        play.Do("wait 1");
        Assert.InRange(box.position.z - z, 0.01f, 0.2f);
        play.Do("hold A 0.5", "wait 1", "hold S 0.5", "wait 1", "hold D 0.2", "wait 1");
        // After each hold and coast the box ends with x between -0.35 and -0.15 and z between 0.3
        // and 0.5.
        Assert.InRange(box.position.x, -0.35f, -0.15f);
        Assert.InRange(box.position.z, 0.3f, 0.5f);
    }

    [Fact]
    public void TheCamerasKeepTheirOffsetAlongZ()
    {
        var play = Level2();
        play.Do("hold W 1", "wait 0.5");
        float z = Engine.Find("player").transform.position.z;
        // Both cameras keep y 5 and z 10 behind the player; their x is fixed at 0 and 10.
        Assert.Equal(new Vector3(0, 5, z - 10), Engine.Find("Main Camera").transform.position);
        Assert.Equal(new Vector3(10, 5, z - 10), Engine.Find("Camera2").transform.position);
        // The screen line prints Camera2's position with one decimal in invariant culture.
        Assert.Contains("Camera2 (10.0, 5.0, " + (z - 10).ToString("F1", System.Globalization.CultureInfo.InvariantCulture), play.Screen);
    }

    [Fact]
    public void TheViewportFollowsItsMarkersAndIsOffWhileTopLeftIsInactive()
    {
        var play = Level2();
        var cam = Get<Camera>("viewport");
        var main = Get<Camera>("Main Camera");
        Vector3 tl = main.WorldToScreenPoint(Engine.Find("topLeft").transform.position);
        Vector3 br = main.WorldToScreenPoint(Engine.Find("bottomRight").transform.position);
        // Rect values are the markers' screen points over the 960 by 640 screen; the orthographic
        // size is 10 times the fraction of the height between them.
        Assert.Equal(tl.x / 960, cam.rect.x, 4);
        Assert.Equal(br.y / 640, cam.rect.y, 4);
        Assert.Equal((br.x - tl.x) / 960, cam.rect.width, 4);
        Assert.Equal(10 * (tl.y - br.y) / 640, cam.orthographicSize, 4);
        Assert.True(cam.enabled);
        float height = cam.rect.height;
        play.Do("hold W 1", "wait 0.5");
        Assert.True(cam.rect.height > height);
        // Turning the topLeft marker off turns the viewport camera off and removes it from the
        // screen line.
        Engine.Find("topLeft").SetActive(false);
        play.Do("wait 0.1");
        Assert.False(cam.enabled);
        Assert.DoesNotContain("viewport", play.Screen);
    }
}
