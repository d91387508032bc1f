// The start's scene 1, "Level2": the scripts the runner scene has no place for. A box moved with
// W, A, S and D, cameras that follow it, world buttons clicked through the main camera, and a
// viewport camera framed by two markers.
using Scamp.Slijm;
using UnityEngine;
using static Example.GameScene;

namespace Example
{
    public static class Level2Scene
    {
        public static void Build()
        {
            Runner.buttons.Clear();
            Runner.uiRoot = null;
            var player = Obj("player", null, 0, 0, 0, "Player");
            Box(player, 1, 1, 1);
            player.AddComponent<DemoScriptCameraMovement>();
            player.AddComponent<PlayerFollow>().player = player;

            var cam = Obj("Main Camera", null, 0, 5, -10, "MainCamera");
            cam.AddComponent<Camera>();
            cam.AddComponent<ButtonScript>().pauseButtonGUI = new GUIStyle();
            cam.AddComponent<CameraMovement>().player = player;

            // Reload at the screen's centre, Quit 100 pixels to its right, 20 units ahead.
            Box(Obj("Reload", null, 0, 5, 10), 2, 2, 1);
            Box(Obj("Quit", null, 3.61f, 5, 10), 1.6f, 2, 1);

            var second = Obj("Camera2", null, 10, 5, -10);
            second.AddComponent<Camera>().rect = new Rect(0.75f, 0, 0.25f, 0.25f);
            second.AddComponent<Camera2Move>().player = player;

            var viewport = Obj("viewport", null, 0, 50, 0);
            viewport.AddComponent<Camera>();
            var ui = viewport.AddComponent<UIViewport>();
            ui.topLeft = Obj("topLeft", null, -4, 8, 10).transform;
            ui.bottomRight = Obj("bottomRight", null, 4, 2, 10).transform;
            ui.fullSize = 10;
        }
    }
}
