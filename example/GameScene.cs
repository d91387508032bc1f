// The start's scene 0, "Game": what a Unity scene file would hold, built in code. Names, tags, child
// order and fields are the ones the scripts look up (shared/scene.md); sizes, places and tuning
// are this start's choice. Art is left out: objects that would only be drawn are empty.
using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the "Game" scene as plain GameObjects. The Obj and Box helpers are public to the
    /// assembly, and Level2Scene also imports them. Every object made here goes through Obj, so
    /// each one is placed relative to its parent before it is shown or hidden.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// Lanes sit at x -6, 0 and 6, so anything spanning all three is 3 * Lane = 18 wide.
        /// </summary>
        public const int Lane = 6;
        /// <summary>
        /// Layer numbers: Obstacles goes on the barrel, danger board, civer parts and spider body,
        /// and PlayerLayer goes on the player.
        /// </summary>
        const int Obstacles = 13, PlayerLayer = 8;

        /// <summary>
        /// The parent is set before localPosition, so x, y and z are offsets from the parent. With
        /// no parent, they are world coordinates. The tag is left alone when null. SetActive runs
        /// last; during Build, Engine.building is true, so activating wakes nothing until Load has
        /// finished building.
        /// </summary>
        internal static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.parent = parent.transform;
            g.transform.localPosition = new Vector3(x, y, z);
            if (tag != null) g.tag = tag;
            g.SetActive(active);
            return g;
        }

        /// <summary>
        /// The size and center are in the object's local units. cy lifts the box centre, so a box
        /// of height sy with cy = sy / 2 has its bottom at the object's origin. For example, height
        /// 6 with cy 3 spans local y 0 to 6.
        /// </summary>
        internal static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false, float cy = 0)
        {
            var b = g.AddComponent<BoxCollider>();
            b.size = new Vector3(sx, sy, sz);
            b.center = new Vector3(0, cy, 0);
            b.isTrigger = trigger;
            return b;
        }

        static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

        /// <summary>A trigger across the three lanes (or one lane), standing on the track.</summary>
        static GameObject Marker(string name, GameObject parent, float x, float z, string tag = null, float width = 3 * Lane)
        {
            // y 1.75 is the top of the lane boxes (placed at 1.25, 1 high). With height 6 raised
            // by 3, the marker's trigger runs from the track surface up to y 7.75.
            var g = Obj(name, parent, x, 1.75f, z, tag);
            Box(g, width, 6, 1, true, 3);
            return g;
        }

        static GameObject Button(string name, GameObject parent, float x, float y, Action click, bool active = true)
        {
            var g = Obj(name, parent, x, y, 0, null, active);
            // Buttons are kept in creation order. Runner.Tap clicks the first shown button with
            // the given name, so of two buttons sharing a name, the earlier one wins while both
            // are shown.
            Runner.buttons.Add((g, click));
            return g;
        }

        static UILabel Label(string name, GameObject parent, float x, float y, string text = "", bool active = true)
        {
            // A label under the UI root is placed by its offset in pixels from the screen centre,
            // as Runner.Pixel measures it.
            var l = Add<UILabel>(Obj(name, parent, x, y, 0, null, active));
            l.text = text;
            return l;
        }

        public static void Build()
        {
            // Clearing drops the previous scene's buttons, so only buttons made below can be
            // tapped.
            Runner.buttons.Clear();
            var data = Obj("GameData");
            Add<GameData>(data);
            Add<HashIDs>(data);

            // Templates the pools clone (prefabs in Unity): inactive, outside the pools.
            var coin = Obj("coin", null, 0, 0, 0, "coin_0", false);
            // A template made inactive is never woken by Load, which only wakes behaviours on
            // active objects.
            Add<CoinScript>(coin);
            Box(coin, 1.5f, 2, 1.5f, true);

            var spiderDead = Obj("spiderDead", null, 0, 0, 0, null, false);
            Add<ParticleSystem>(spiderDead);

            var spider = Obj("spider", null, 0, 0, 0, "spider_front_0", false);
            var spiderScript = Add<Spider>(spider);
            // The spider faces the player: its front trigger lies toward the player, in its lane.
            var front = Obj("front_col", spider, 0, 0, 25, "spider_front_col");
            Add<SpiderFrontCol>(front);
            Box(front, Lane, 4, 4, true, 2);
            var back = Obj("back_col", spider, 0, 0, -8, "spider_back_col");
            Add<SpiderBackCol>(back);
            Box(back, 3 * Lane, 4, 2, true, 2);
            var body = Obj("body", spider, 0, 0, 0, "spider_collider");
            // Unlike the spider's two triggers, the body is solid. It is lifted 0.75 so its
            // 1.5-high box starts at the origin.
            body.layer = Obstacles;
            Box(body, 2, 1.5f, 2, false, 0.75f);

            var weapon = Obj("ninja_weapon", null, 0, 0, 0, "ninja_weapon", false);
            var ninjaWeapon = Add<NinjaWeapon>(weapon);
            // spiderDead is outside the weapon's tree, so Engine.CopyFields leaves this reference
            // pointing at the same template in every clone.
            ninjaWeapon.spiderDead = spiderDead;
            Add<Rigidbody>(weapon).useGravity = false;
            Box(weapon, 1, 1, 1);

            var coinPool = Obj("CoinPool");
            var cp = Add<CoinPool>(coinPool);
            cp.coin = coin;
            // The pool sizes: 16 coins and 4 spiders. The weapon pool's count is not set here.
            cp.noOfCoin = 16;
            var spiderPool = Obj("SpiderPool");
            var sp = Add<SpiderPool>(spiderPool);
            sp.spider = spider;
            sp.noOfSpider = 4;
            var weaponPool = Obj("NinjaWeaponPool");
            Add<NinjaWeaponPool>(weaponPool).ninjaWeapon = weapon;

            // The main camera carries the game's managers and its sounds.
            var cam = Obj("Main Camera", null, 0, 20, -230, "MainCamera");
            Add<Camera>(cam);
            var gm = Add<GameManager>(cam);
            var audio = Add<AudioManager>(cam);
            audio.swipe = new AudioClip("swipe");
            audio.weaponHit = new AudioClip("weaponHit");
            audio.playerDown = new AudioClip("playerDown");
            audio.rockSlide = new AudioClip("rockSlide");
            audio.stoneFall = new AudioClip("stoneFall");
            audio.buttonTap = new AudioClip("buttonTap");
            Add<AudioListener>(cam);
            Add<AudioSource>(cam);
            // The first AudioSource has no clip, the second holds music and the third holds coin.
            Add<AudioSource>(cam).clip = new AudioClip("music");
            Add<AudioSource>(cam).clip = new AudioClip("coin");
            Add<Animator>(cam).enabled = false;
            var follow = Add<SmoothFollow2>(cam);
            var branch = Obj("branch", cam, 0, 2, 6);

            var player = Obj("player", null, 0, 1.8f, -170, "Player", false);
            var pc = Add<PlayerController>(player);
            // BuildUI must run before the player is wired, because pc.gameOver reads gm.game_over,
            // which BuildUI creates.
            BuildUI(gm, pc);

            // All 17 blocks are made inactive at the origin and handed to the controller. Only
            // block 0 is placed and shown here, at z -180, so it spans z -180 to 20 and the player
            // at -170 starts 10 units into it.
            var blocks = new GameObject[17];
            for (int i = 0; i < blocks.Length; i++) blocks[i] = Block(i, player, coinPool, spiderPool);
            blocks[0].transform.position = new Vector3(0, 0, -180);
            blocks[0].SetActive(true);

            // The dummy sits 4 above the player (5.8 against 1.8) at the same z, and the camera
            // follows it rather than the player.
            var dummy = Obj("player_dummy", null, 0, 5.8f, -170);
            Add<PlayerDummy>(dummy).player = player;
            follow.target = dummy.transform;

            // The chasing spider starts 46 behind the player. Its 30-deep trigger spans z -231 to
            // -201.
            var chaser = Obj("Spider", null, 0, 10, -216, "spider_main");
            var sfp = Add<SpiderFollowingPlayer>(chaser);
            sfp.target = player;
            sfp.rotationSpeed = 5;
            Box(chaser, 4, 4, 30, true);

            // The player: its controller is scaled with it to 1.7 units high.
            player.layer = PlayerLayer;
            player.transform.localScale = new Vector3(10, 10, 10);
            // With the scale of 10, the center of 0.08 puts the capsule's middle 0.8 above the
            // origin, and the radius of 0.05 gives 0.5.
            var cc = Add<CharacterController>(player);
            cc.center = new Vector3(0, 0.08f, 0);
            cc.height = 0.17f;
            cc.radius = 0.05f;
            Add<Animator>(player);
            Add<Rigidbody>(player).useGravity = false;
            pc.blocks = blocks;
            pc.gameOver = gm.game_over;
            pc.ninjaWeaponPool = weaponPool;
            pc.spiderPool = spiderPool;
            pc.coinPool = coinPool;
            pc.player_dummy = dummy;
            // Because of the player's scale, the two particle objects sit 0.5 to either side of
            // it.
            pc.particle_1 = Obj("particle_1", player, -0.05f, 0, 0, null, false);
            pc.particle_2 = Obj("particle_2", player, 0.05f, 0, 0, null, false);
            pc.shadowSprite = Add<SpriteRenderer>(Obj("shadow", player));
            pc.gravity = 0.6f;
            pc.jumpPower = 12;
            pc.sideJumpPower = 4;
            pc.maxSpeed = 28;
            // The player is active again before Build returns, so Load wakes it with every field
            // above already set.
            player.SetActive(true);

            // These references are set last, after the player and chaser exist. The player is
            // outside the weapon and spider templates, so clones made from them keep pointing at
            // the same player.
            ninjaWeapon.player = player;
            spiderScript.player = player;
            gm.player = player;
            gm.spider = chaser;
            gm.branch = branch;
        }

        static void BuildUI(GameManager gm, PlayerController pc)
        {
            // Runner.Pixel subtracts the root's position, so only a child's offset from the root
            // counts. On the 960 by 640 screen, a child shows only when its offset lies within
            // ±480 in x and ±320 in y.
            var root = Runner.uiRoot = Obj("UI Root", null, 10000, 10000, 0);

            // These HUD labels start inactive and are listed on screen only once activated.
            gm.coin = Label("coin", root, -380, 290, "", false);
            gm.weapon = Label("weapon", root, -380, 250, "", false);
            gm.weapon_alpha = Add<TweenAlpha>(gm.weapon.gameObject);
            // As a child of the weapon label, add_weapon shows only while that label is active, at
            // pixel offset (-380, 200).
            Button("add_weapon", gm.weapon.gameObject, 0, -50, gm.AddWeapon);
            gm.distanceLable = Label("distanceLable", root, 380, 290, "", false);
            gm.weaponAddedLable = Label("weaponAddedLable", root, 0, 150, "", false);
            gm.weaponAddedLable.color = Color.red;
            gm.pause_button = Button("pause_button", root, 440, 220, gm.PauseButtonTap, false);
            // Boost hangs under the pause button, so it is hidden and shown with it.
            Button("boost", gm.pause_button, 0, -80, pc.Boost);
            gm.resume_button = Button("resume_button", root, 0, 0, gm.ResumeButtonTap, false);
            gm.timer = Obj("timer", root);
            gm.timerLable = Label("timerLable", gm.timer, 0, 60);
            // A disabled label is left out of Runner.Screen even while its object is active. The
            // player controller gets the same label.
            gm.timerLable.enabled = false;
            pc.timerUI = gm.timerLable;

            // The landing buttons start below the screen. For example, play sits at offset y -500,
            // past the -320 edge.
            gm.landing_buttons = Obj("landing_buttons", root, 0, -400);
            Button("play", gm.landing_buttons, 0, -100, gm.PlayButtonTap);
            Button("menu", gm.landing_buttons, -200, -200, gm.MenuButtonTap);
            var levelLoad = Add<LevelLoad>(Obj("level2", gm.landing_buttons, 0, -200));
            levelLoad.LevelName = "Level2";
            // This is registered by hand because the click belongs to LevelLoad, not to
            // GameManager. The button is named level2.
            Runner.buttons.Add((levelLoad.gameObject, levelLoad.Level2Load));
            Button("quit", gm.landing_buttons, 200, -200, gm.QuitButtonTap);

            gm.menu_buttons = Obj("menu_buttons", root, 0, -400);
            string[] menu = { "settings", "buynow", "info", "rate", "more_games" };
            Action[] taps = { gm.SettingPopupTap, gm.BuynowPopupTap, gm.InfoPopupTap, gm.RateItTap, gm.MoreGamesTap };
            // The menu buttons go at x -300, -150, 0, 150 and 300, all at y -680 from the centre,
            // off screen.
            for (int i = 0; i < menu.Length; i++) Button(menu[i], gm.menu_buttons, -300 + 150 * i, -280, taps[i]);

            // The popups start inactive and 900 to the left, outside the screen. Each pair of
            // music and sound buttons shares one spot.
            gm.setting_popup = Obj("setting_popup", root, -900, 110, 0, null, false);
            gm.music_on = Button("music_on", gm.setting_popup, -100, 0, gm.MusicButtonTap);
            gm.music_off = Button("music_off", gm.setting_popup, -100, 0, gm.MusicButtonTap);
            gm.sound_on = Button("sound_on", gm.setting_popup, 100, 0, gm.SoundButtonTap);
            gm.sound_off = Button("sound_off", gm.setting_popup, 100, 0, gm.SoundButtonTap);
            Button("reset", gm.setting_popup, 0, -80, gm.ResetButtonTap);
            gm.coinCountLable = Label("coinCountLable", gm.setting_popup, 0, 160);
            gm.weaponCountLable = Label("weaponCountLable", gm.setting_popup, 0, 120);

            gm.buynow_popup = Obj("buynow_popup", root, -900, 110, 0, null, false);
            var buy = Add<BuyManager>(gm.buynow_popup);
            buy.playerController = pc;
            buy.activeColor = Color.white;
            buy.inactiveColor = Color.gray;
            // Index i pairs weapons[i] with coins[i]. For example, row 0 reads "10 weapons for 25
            // coins".
            int[] weapons = { 10, 25, 50, 75, 100 }, coins = { 25, 60, 120, 140, 200 };
            Action[] rows = { buy.Row_0, buy.Row_1, buy.Row_2, buy.Row_3, buy.Row_4 };
            var rowObjects = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // The rows step down from y 150 by 60 each: 150, 90, 30, -30, -90. Their box gives
                // them a collider, and Runner.Shown hides a button whose collider is disabled.
                rowObjects[i] = Button("row_" + i, gm.buynow_popup, 0, 150 - 60 * i, rows[i]);
                Box(rowObjects[i], 300, 50, 1);
                Add<UISprite>(Obj("sprite", rowObjects[i]));
                Label("label", rowObjects[i], 0, 0, weapons[i] + " weapons for " + coins[i] + " coins");
            }
            buy.row_0 = rowObjects[0]; buy.row_1 = rowObjects[1]; buy.row_2 = rowObjects[2];
            buy.row_3 = rowObjects[3]; buy.row_4 = rowObjects[4];

            gm.info_popup = Obj("info_popup", root, -900, 110, 0, null, false);
            Label("info_text", gm.info_popup, 0, 0, "Run, turn, jump and slide; throw weapons at spiders");

            // The quit text is active but sits at x -1000, so it is not on screen.
            gm.quit_text = Label("quit_text", root, -1000, -200, "Do you really want to quit?").gameObject;
            gm.quit_buttons = Obj("quit_buttons", root, 0, -400, 0, null, false);
            Button("yes", gm.quit_buttons, -100, 0, gm.QuitYes);
            Button("no", gm.quit_buttons, 100, 0, gm.QuitNo);

            gm.game_over = Label("game_over", root, -900, 200, "Game Over", false).gameObject;
            gm.game_score = Label("game_score", root, -900, -20, "", false).gameObject;
            gm.best_score = Label("best_score", root, -900, -90, "", false).gameObject;
            gm.game_over_buttons = Obj("game_over_buttons", root, 0, -400);
            // A second button named quit. While the landing one is shown, Tap picks that one
            // instead, because it was registered first.
            Button("replay", gm.game_over_buttons, -150, -200, gm.ReplayButtonTap);
            Button("quit", gm.game_over_buttons, 150, -200, gm.QuitButtonTap);

            gm.new_life = Obj("new_life", root, 0, 0, 0, null, false);
            Add<UISlider>(Obj("slider", gm.new_life));
            Button("life", gm.new_life, 0, -60, gm.LifeButtonTap);
            Label("life_text", gm.new_life, 0, 60, "New life for 500 coins");

            gm.help_demo = Obj("help_demo", root, 0, 0, 0, null, false);
            var help = Add<FirstTimeButton>(gm.help_demo);
            // Six empty hint objects for FirstTimeButton to step through, each a child of
            // help_demo.
            help.objects = new GameObject[6];
            for (int i = 0; i < 6; i++) help.objects[i] = Obj("hint_" + i, gm.help_demo);
            help.next_button = Button("next", gm.help_demo, 0, -250, help.NextButtonTap);
            Label("label", help.next_button, 0, 0);
            help.help_text = Label("help_text", gm.help_demo, 0, 0).gameObject;
            help.gameManager = gm;
        }

        /// <summary>A track block: three lanes 6 apart from z 0 to 200, its entry point just inside its start
        /// (the next block's lies 151 past this one's exit point, so it starts where this one ends), and
        /// every hazard the scripts react to. Blocks 2, 7 and 12 end in a turn onto a side path, to
        /// the right or (7) to the left.</summary>
        static GameObject Block(int index, GameObject player, GameObject coinPool, GameObject spiderPool)
        {
            // The block is built at the origin and left inactive. Only block 0 is placed and shown
            // by Build.
            var block = Obj("block_" + index, null, 0, 0, 0, null, false);
            // Among indices 0 to 16, only 2, 7 and 12 give a remainder of 2.
            bool turn = index % 5 == 2;
            int side = index == 7 ? -1 : 1;
            // At a turn, the side lanes stop at 150. The centre lane runs on to 176, the far edge
            // of the side path (z 168 to 176), so the player can reach it.
            float sideEnd = turn ? 150 : 200, centreEnd = turn ? 176 : 200;
            for (int l = -1; l <= 1; l++)
            {
                float end = l == 0 ? centreEnd : sideEnd;
                // Each lane box is centred at half its length, so it covers z 0 to end. It is 1
                // high at y 1.25, giving a surface at 1.75.
                var lane = Obj("lane", block, l * Lane, 1.25f, end / 2, "path_collider");
                Box(lane, Lane, 1, end);
            }
            // The entry trigger sits 3 into the block. On a straight block, the exit at z 52 plus
            // 151 reaches 203, so the next block's origin lands at 200, where this one ends.
            Box(Obj("entry_point", block, 0, 10, 3, "entry_point"), 3 * Lane, 40, 2, true);
            if (turn)
            {
                // The side path is 200 long and centred 103 to the side. On the right it spans x 3
                // to 203, so it starts at the centre lane's edge.
                Box(Obj("side_path", block, side * 103, 1.25f, 172, "path_collider"), 200, 1, 8);
                // At a turn, the exit trigger is thin along x and 18 deep along z, so it cuts
                // across the side path 55 out.
                Box(Obj("exit_point", block, side * 55, 10, 172, "exit_point"), 2, 40, 3 * Lane, true);
                var mover = Obj("mover", block, 0, 1.75f, 169, "mover");
                // The mover covers the centre lane from z 162 to 176, over the turn.
                Box(mover, Lane, 6, 14, true, 3);
            }
            else Box(Obj("exit_point", block, 0, 10, 52, "exit_point"), 3 * Lane, 40, 2, true);
            Box(Obj("check_point", block, 0, 10, 62, "check_point"), 3 * Lane, 40, 1, true);
            string[] heights = { "camera_height_2", "camera_height_4", "camera_height_6", "camera_height_11", "camera_height_0" };
            // Camera height markers sit at z 66, 90, 114, 138 and 162.
            for (int i = 0; i < heights.Length; i++) Marker(heights[i], block, 0, 66 + 24 * i);

            var coins = Obj("coins", block);
            Add<Coins>(coins).coinPool = coinPool;
            // Four empty objects in the centre lane at z 70, 74, 78 and 82 mark coin places. They
            // carry no CoinScript.
            for (int i = 0; i < 4; i++) Obj("coin", coins, 0, 2.5f, 70 + 4 * i);
            var spiders = Obj("spiders", block);
            Add<Spiders>(spiders).spiderPool = spiderPool;
            // Turned 180°, the spider's local +z, where its template puts the front trigger 25
            // out, points back toward lower z, the way the player comes.
            Obj("spider", spiders, 0, 1.75f, 135).transform.localRotation = Quaternion.Euler(0, 180, 0);

            // A wood barrel in the right lane that slides toward the player.
            var barrelParent = Obj("wood_barrel", block, Lane, 0, 92);
            var barrel = Obj("barrel", barrelParent, 0, 2.75f, 0, "wood_barrel");
            barrel.layer = Obstacles;
            var wb = Add<WoodBarrel>(barrel);
            wb.current = WoodBarrel.Directions.S;
            wb.radius = 4;
            wb.force = 300;
            wb.upWardModifier = 1;
            Box(barrel, 2.5f, 2, 2.5f, true);
            // The three pieces keep the default gravity, unlike the civer parts below.
            for (int i = 0; i < 3; i++)
            {
                var piece = Obj("piece", barrel);
                Add<Rigidbody>(piece);
                Box(piece, 0.5f, 0.5f, 0.5f);
            }
            // These one-lane markers in the barrel's lane sit 12 before it (z 80) and 8 after it
            // (z 100).
            Add<WoodBarrelFrontCol>(Marker("wood_barrel_front", block, Lane, 80, null, Lane)).woodBarrel = barrel;
            Add<WoodBarrelBackCol>(Marker("wood_barrel_back", block, Lane, 100, null, Lane)).woodBarrel = barrel;

            var board = Obj("danger_board", block, -Lane, 1.75f, 92, "danger_board");
            board.layer = Obstacles;
            Box(board, 5, 3, 1, true, 2.55f);
            // The path edge and gas triggers cover the centre lane only. The un_boost box spans y
            // 12 to 18 across all lanes.
            Marker("path_edge", block, 0, 155, "path_edge_trigger", Lane);
            Marker("toxis_gas", block, 0, 165, "toxis_gas", Lane);
            Box(Obj("un_boost", block, 0, 15, 146, "un_boost"), 3 * Lane, 6, 2, true);

            // The broken civer: entering its enter point drops a part and breaks the pipes.
            var civer = Obj("RepositionBrokenCiver", block);
            var rbc = Add<RepositionBrokenCiver>(civer);
            rbc.player = player;
            var enter = Obj("explosion_point_enter", civer, 0, 10, 58);
            Add<ExplosionPointEnter>(enter);
            var exit = Obj("explosion_point_exit", civer, 0, 10, 124);
            Add<ExplosionPointExit>(exit);
            foreach (var g in new[] { enter, exit }) Box(g, 3 * Lane, 40, 1, true);
            // The holder's offset and the part's offset add up to (6, 8, 114): right lane, 8 up,
            // at z 114. The part is turned -90° about z.
            var part = Obj("broken_civer_part", Obj("civer_holder", civer, 3, 8, 114.125f), 3, 0, -0.125f);
            part.transform.localEulerAngles = new Vector3(0, 0, -90);
            var down = Obj("downfall_object", Obj("downfall_holder", civer, Lane, 3.5f, 104));
            var pipe = Obj("pipe", Obj("pipe_holder", civer, -Lane, 12, 104));
            // These three are solid and weightless until a script moves them.
            foreach (var g in new[] { part, down, pipe })
            {
                g.layer = Obstacles;
                Add<Rigidbody>(g).useGravity = false;
                Box(g, 1.2f, 1.2f, 1.2f);
            }
            Add<BrokenCiver>(part);
            Add<DownFall>(down);
            Add<DownFall>(pipe);
            var pe = Add<PipeExplosion>(pipe);
            pe.radius = 8;
            pe.force = 1500;
            pe.upWardModifier = 1;
            Obj("pipe_a", pipe);
            Obj("pipe_b", pipe);
            rbc.reposition = new[] { part, down, pipe };
            // This trigger sits at the pipe's spot in the left lane, z 104, and is raised 1 so it
            // spans y 0 to 2.
            Box(Obj("explosion_point", civer, -Lane, 1.75f, 104), 4, 2, 4, true, 1);
            var rubble = Obj("broken_civer_part", civer, Lane, 1.75f, 120);
            rubble.layer = Obstacles;
            Add<BrokenCiver>(rubble);
            // The rubble is 5 wide, nearly filling the 6-wide right lane at z 120, and is raised
            // 0.5 so it rests on the track.
            Box(rubble, 5, 1, 1, false, 0.5f);
            return block;
        }
    }
}
