// The game's scenes, built in code as the editor would have laid them out: each script's inspector
// fields wired, and blank named placeholders for art, sounds and panels.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs while Engine.building is set, so Awake and OnEnable of the scripts added here
/// wait until the whole scene exists and every field below is wired.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only the ground is put on this layer. The pickups' whatIsPlatform masks are built from it as
    /// 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int PlatformLayer = 8;

    /// <summary>
    /// Build indices follow the order of AddScene: Home is 0, Level01 to Level20 are 1 to 20, and
    /// Characters is 21. Only levels 11 to 20 get jets.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Home", Home);
        for (int n = 1; n <= 20; n++)
        {
            bool jet = n > 10;
            // jet is declared inside the loop, so each lambda captures its own copy. The two-digit
            // format gives names like Level07 for n = 7.
            Engine.AddScene("Level" + n.ToString("00"), () => Level(jet));
        }
        Engine.AddScene("Characters", Characters);
    }

    /// <summary>
    /// x and y are local, so they are offsets from the parent when there is one and world
    /// coordinates otherwise. The tag is set only when one is given, and activation is applied
    /// last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static SpriteRenderer Sprite(GameObject go, string sprite = null)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        // With no sprite name the object's own name is used, so Sprite(tank) gives a sprite named
        // Tank.
        renderer.sprite = new Sprite(sprite ?? go.name);
        return renderer;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// For a CircleCollider2D, width is used as the radius and height is ignored, which is why
    /// circle calls pass 0. Colliders are triggers unless trigger is false.
    /// </summary>
    static T Box<T>(GameObject go, float width, float height, bool trigger = true) where T : Collider2D, new()
    {
        var box = go.AddComponent<T>();
        box.isTrigger = trigger;
        if (box is BoxCollider2D b) b.size = new Vector2(width, height);
        if (box is CircleCollider2D c) c.radius = width;
        return box;
    }

    static Rigidbody2D Body(GameObject go, bool kinematic)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.isKinematic = kinematic;
        return body;
    }

    static AudioSource Audio(GameObject go, string clip)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    static void Camera(bool scaled)
    {
        // The camera sits at z -10 with the MainCamera tag. Only the levels add ScaleCamera.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        if (scaled) camera.AddComponent<ScaleCamera>();
    }

    /// <summary>
    /// Home and the levels share this loading screen, with its bar and percent label under
    /// Background. AdsControl reads its unit id in Awake, which runs only after the build, so the
    /// id set here is in place by then.
    /// </summary>
    static void LoadingAndAds(string adUnit)
    {
        var loading = Obj("LoadingScreen").AddComponent<LoadingScreen>();
        loading.backGround = Obj("Background", loading.gameObject);
        loading.progressBar = Obj("Progress Bar", loading.backGround);
        loading.progressBar.AddComponent<Image>();
        loading.numberLoad_text = Label("Percent", loading.backGround);
        Obj("AdsControl").AddComponent<AdsControl>().interstitialAdUnitId = adUnit;
    }

    static void Home()
    {
        Camera(false);
        var canvas = Obj("Canvas");
        var ui = Obj("UI_Home").AddComponent<UI_Home>();
        Audio(ui.gameObject, "menu music");
        ui.clickAudi = new AudioClip("click");
        // Play, Setting and Exit Game start visible. The sound, music, campaign, mission and back
        // objects start inactive.
        ui.BannelPlayeGame = Obj("Play", canvas);
        ui.button_Setting = Obj("Setting", canvas);
        ui.button_ExitGame = Obj("Exit Game", canvas);
        ui.button_Setting_Sound = Obj("Sound", canvas, active: false);
        ui.Im_Sound_On = Obj("Sound On", ui.button_Setting_Sound);
        ui.Im_Sound_Off = Obj("Sound Off", ui.button_Setting_Sound);
        ui.button_Setting_Music = Obj("Music", canvas, active: false);
        ui.Im_Music_On = Obj("Music On", ui.button_Setting_Music);
        ui.Im_Music_Off = Obj("Music Off", ui.button_Setting_Music);
        ui.campaign_Setting = Obj("Campaign", canvas, active: false);
        Obj("Basic", ui.campaign_Setting);
        Obj("Jet", ui.campaign_Setting);
        ui.button_Out_MissionSelection = Obj("Back To Home", canvas, active: false);
        ui.button_Out_MissionBasic = Obj("Back From Basic", canvas, active: false);
        ui.button_Out_MissionJet = Obj("Back From Jet", canvas, active: false);
        // Sixty stars, three for each of the 20 levels: basic levels use slots 0 to 29 and jet
        // levels 30 to 59, at 3 * n + s. For example, level 4 (n = 3) star 2 (s = 1) is slot 10,
        // and level 14 star 2 is slot 40.
        ui.starOnline = new GameObject[60];
        ui.banel_MissionBassic = Obj("Mission Basic", canvas, active: false);
        ui.banel_UnLockMisBasic = new GameObject[10];
        ui.banel_Lock_MisBasic = new GameObject[9];
        ui.banel_MissionJet = Obj("Mission Jet", canvas, active: false);
        ui.banel_UnLockMisJet = new GameObject[10];
        ui.banel_Lock_MisJet = new GameObject[9];
        for (int n = 0; n < 10; n++)
        {
            // Buttons are named by their level number across both campaigns, so jet index 0 is
            // Level 11, like the scene Level11.
            ui.banel_UnLockMisBasic[n] = Obj("Level " + (n + 1), ui.banel_MissionBassic, active: false);
            ui.banel_UnLockMisJet[n] = Obj("Level " + (n + 11), ui.banel_MissionJet, active: false);
            // Unlocking level J hides lock J - 1, so lock n covers level n + 2; level 1 has none.
            if (n < 9) ui.banel_Lock_MisBasic[n] = Obj("Lock " + (n + 2), ui.banel_MissionBassic);
            // Jet locks follow the same rule, numbered from 12.
            if (n < 9) ui.banel_Lock_MisJet[n] = Obj("Lock " + (n + 12), ui.banel_MissionJet);
            for (int s = 0; s < 3; s++)
            {
                // Stars start inactive as children of their level's button.
                ui.starOnline[3 * n + s] = Obj("Star " + (s + 1), ui.banel_UnLockMisBasic[n], active: false);
                ui.starOnline[30 + 3 * n + s] = Obj("Star " + (s + 1), ui.banel_UnLockMisJet[n], active: false);
            }
        }
        ui.Exit = Obj("Exit Question", canvas, active: false);
        LoadingAndAds("home-interstitial");
    }

    /// <summary>
    /// Builds one level. It contains the managers and their panels, the ground with its markers,
    /// the player, two enemy tanks, three barrels, a crate, two supply drops and the background,
    /// plus the jets when jet is true.
    /// </summary>
    static void Level(bool jet)
    {
        Camera(true);
        var canvas = Obj("Canvas");

        var game = Obj("Game_Manager_Level").AddComponent<Game_Manager_Level>();
        // Only the level music is marked to play on awake.
        Audio(game.gameObject, "level music").playOnAwake = true;
        game.audi_MisionComplet = new AudioClip("mission complete");
        game.banel_MissonComplet = Obj("Mission Complete", canvas, active: false);
        game.star = new GameObject[3];
        for (int s = 0; s < 3; s++) game.star[s] = Obj("Star " + (s + 1), game.banel_MissonComplet, active: false);

        var ui = Obj("UI_Manager").AddComponent<UI_Manager>();
        ui.clickAudi = new AudioClip("click");
        ui.buttonPause = Obj("Pause", canvas);
        ui.panelPauseGame = Obj("Pause Panel", canvas, active: false);
        ui.banelPause = Obj("Paused", ui.panelPauseGame);
        ui.banelPause.AddComponent<Animator>();
        ui.banelSetting = Obj("Setting Panel", canvas, active: false);
        ui.Im_Sound_On = Obj("Sound On", ui.banelSetting);
        ui.Im_Sonnd_Off = Obj("Sound Off", ui.banelSetting);
        ui.Im_Music_On = Obj("Music On", ui.banelSetting);
        ui.Im_Music_Off = Obj("Music Off", ui.banelSetting);
        ui.star_Online = Obj("Star Online", canvas, active: false);
        ui.star_Invisible = Obj("Star Invisible", canvas, active: false);
        ui.bullet_Value = Label("Shells", canvas);
        ui.time = Obj("Time", canvas, active: false);
        // Label returns the Text, so .gameObject gives the object that the field holds.
        ui.valueTime_s = Label("Seconds", canvas, active: false).gameObject;
        ui.time2 = Obj("Time Dot", canvas, active: false);
        ui.valueTime_s2 = Label("Hundredths", canvas, active: false).gameObject;
        LoadingAndAds("level-interstitial");

        // The power bar has no field pointing at it. It carries only the tag Force_Online and an
        // Image, whose fill Show prints.
        Obj("Power", canvas, tag: "Force_Online").AddComponent<Image>();
        // The ground is a solid box 24 wide and 1 high centred at y -5.5, so its top is at y -5
        // and it spans x -12 to 12.
        var ground = Obj("Ground", null, 0, -5.5f, tag: "Platform");
        ground.layer = PlatformLayer;
        Box<BoxCollider2D>(ground, 24, 1, false);
        // The edge markers at x -11.5 and 11.5 and the rotation marker are small triggers told
        // apart by their tags.
        Box<BoxCollider2D>(Obj("Left Edge", null, -11.5f, -4.5f, tag: "Check_giat_Left"), 1, 2);
        Box<BoxCollider2D>(Obj("Right Edge", null, 11.5f, -4.5f, tag: "Check_giat_Right"), 1, 2);
        Box<BoxCollider2D>(Obj("Rotation Marker", null, -8.3f, -3f, tag: "Check_Rotation_Tank"), 0.2f, 0.4f);
        // The player gets the Mission Complete panel so that its win labels are created inside it.
        Player(canvas, game.banel_MissonComplet);

        // Enemy 1, at x 5, fires shells tagged Bullet_Enemy and has a health bar. Enemy 2, at x 8,
        // fires shells tagged BulletBoss and has no bar.
        Enemy("Enemy 1", 5, "Bullet_Enemy", true);
        Enemy("Enemy 2", 8, "BulletBoss", false);
        Barrel("Barrel 1", -5.5f);
        Barrel("Barrel 2", -3.5f);
        Barrel("Barrel 3", 1.8f);
        Crate();
        // GetChild(0) and GetChild(1) depend on Pickup creating Bottom before Parachute. Swapping
        // those calls would swap the ground check and the parachute.
        var ammo = Pickup("Ammo Crate", -8, 3).AddComponent<HopDan>();
        ammo.checkPlatform = ammo.transform.GetChild(0);
        ammo.whatIsPlatform = 1 << PlatformLayer;
        ammo.du = ammo.transform.GetChild(1).gameObject;
        var health = Pickup("Health Crate", -2, 3).AddComponent<HopMau>();
        health.checkPlatform = health.transform.GetChild(0);
        health.whatIsPlatform = 1 << PlatformLayer;
        health.du = health.transform.GetChild(1).gameObject;
        Sprite(Obj("Backdrop")).gameObject.AddComponent<ReSize>();
        Sprite(Obj("Hills", null, 0, -2)).gameObject.AddComponent<SetPositonObject>();
        if (jet) Jets();
    }

    static void Player(GameObject canvas, GameObject complete)
    {
        // The tank's centre is at y -4.5 and its box is 1 high, so its bottom sits at -5, on the
        // ground's top.
        var tank = Obj("Tank", null, -8, -4.5f, tag: "Player");
        var player = tank.AddComponent<Player_Shoot>();
        Sprite(tank);
        Box<BoxCollider2D>(tank, 1.5f, 1);
        player.tankRotationClip = Audio(tank, "tank turn");
        player.shootClip = new AudioClip("shot");
        player.deadClip = new AudioClip("tank explodes");
        player.endGameClip = new AudioClip("mission failed");
        player.deadBody = new Sprite("dead tank");
        // The muzzle sits 1.2 along the gun and Muzzle Direction 1.6, both at local y 0. The line
        // from the gun to the muzzle, which Bullet uses as its direction, therefore follows the
        // gun.
        player.nongSung = Obj("Gun", tank, 0.1f, 0.3f);
        Sprite(player.nongSung);
        player.posShoot = Obj("Muzzle", player.nongSung, 1.2f, 0);
        Box<CircleCollider2D>(player.posShoot, 0.1f, 0);
        player.posShoot.AddComponent<Check_Limit_Rotation_gun>();
        player.posShootE_Dir = Obj("Muzzle Direction", player.nongSung, 1.6f, 0);
        player.you_Here = Obj("You Here", tank, 0, 1.5f);
        Sprite(player.you_Here);
        player.dir_ = Obj("Aim Line", tank, active: false);
        player.quay = Obj("Aim Arc", tank, active: false);
        player.efecShoot = Obj("Shot Flash", tank, 1.5f, 0.3f, false);
        player.efecMoveTank = Obj("Dust", tank, 0, -0.5f, false);
        player.boom = Obj("Explosion", tank, active: false);
        // Index 1 is the bar and index 0 its Fill child, the reverse of the order in which they
        // are created.
        player.holyMom = new GameObject[2];
        player.holyMom[1] = Obj("Health Bar", tank, 0, 1);
        player.holyMom[0] = Obj("Fill", player.holyMom[1]);
        Sprite(player.holyMom[0]);
        // The assignment yields the Lag object, which then gets its sprite. HolyMomPlayer sits on
        // the bar, with Lag as the bar's child.
        Sprite(player.holyMom[1].AddComponent<HolyMomPlayer>().holyMon = Obj("Lag", player.holyMom[1]));
        var eyes = Obj("Eyes", tank, 0, 0.2f).AddComponent<EyesBlink>();
        Eyes(eyes);

        // One shell object is made, a root that starts inactive and is tagged Bullet, with a
        // dynamic body. Unlike the enemy shells, it stays in Engine's object list.
        player.bullet = Obj("Shell", null, 0, 0, false, "Bullet");
        player.bullet.AddComponent<Bullet>();
        Sprite(player.bullet);
        Body(player.bullet, false);
        Box<CircleCollider2D>(player.bullet, 0.15f, 0);

        player.angle_Value = Label("Angle", canvas, "0°");
        player.startShoot_Online = Obj("Ready", canvas);
        player.startShoot_Ivisible = Obj("Reloading", canvas, active: false);
        // Tanks Defeated is made twice, under Mission Complete and under Mission Failed. Show
        // tells the two apart by their parent paths.
        player.Value_Tank_Defeat_Win = Label("Tanks Defeated", complete);
        player.Value_Coin_Win = Label("Coins", complete);
        player.banel_MissionFail = Obj("Mission Failed", canvas, active: false);
        player.Value_Tank_Defeat_Lose = Label("Tanks Defeated", player.banel_MissionFail);
        player.Value_Tank_Lost_lose = Label("Tanks Left", player.banel_MissionFail);
    }

    static void Eyes(EyesBlink eyes)
    {
        eyes.OpenedEye = new Sprite("eye open");
        eyes.ClosedEye = new Sprite("eye closed");
        // Both eyes start on the eye open sprite, at x -0.2 and 0.2 under the Eyes object.
        eyes.eyes = new[] { Sprite(Obj("Left Eye", eyes.gameObject, -0.2f), "eye open"), Sprite(Obj("Right Eye", eyes.gameObject, 0.2f), "eye open") };
    }

    static void Enemy(string name, float x, string shellTag, bool healthBar)
    {
        var tank = Obj(name, null, x, -4.5f, tag: "Enemy");
        Sprite(tank, "enemy tank");
        Box<BoxCollider2D>(tank, 1.5f, 1);
        tank.AddComponent<Enemy>();
        // Prefab takes the shell out of Engine's object list, so it never wakes or updates and
        // serves only as the pool's original. Each tank gets its own template.
        var shell = Engine.Prefab(Obj("Enemy Shell", tag: shellTag));
        Sprite(shell);
        Body(shell, false);
        Box<CircleCollider2D>(shell, 0.15f, 0);
        tank.AddComponent<PoolManager>().objPool = shell;
        if (healthBar)
        {
            var bar = Obj("Health Bar", tank, 0, 1).AddComponent<HolyMomEnemy>();
            bar.holyMon = Obj("Lag", bar.gameObject);
            Sprite(bar.holyMon);
        }
    }

    static void Barrel(string name, float x)
    {
        var barrel = Obj(name, null, x, -4.6f, tag: "Petrol");
        Sprite(barrel, "barrel");
        Box<BoxCollider2D>(barrel, 0.6f, 0.8f);
        // The larger circle, of radius 2.6, starts disabled. Only the box is active at first.
        Box<CircleCollider2D>(barrel, 2.6f, 0).enabled = false;
        barrel.AddComponent<Petrol>().boom = Obj("Blast", barrel, active: false);
        // GetComponent fetches the Petrol added just above, so that its Blast child can be given a
        // sprite.
        Sprite(barrel.GetComponent<Petrol>().boom);
    }

    static void Crate()
    {
        var crate = Obj("Wooden Crate", null, 0, -4.5f);
        Box<BoxCollider2D>(crate, 1, 1);
        crate.AddComponent<Animator>();
        var boom = crate.AddComponent<Boom>();
        boom.wood = Obj("Planks", crate);
        Sprite(boom.wood, "crate");
        var wood = Obj("Splinters", crate);
        wood.AddComponent<Animator>();
        wood.AddComponent<Wood>();
        // Crate Blast is a root object at the crate's spot rather than its child, so the crate's
        // active state does not hide it. It starts inactive, tagged Boom, with a trigger of radius
        // 2.
        boom.boom = Obj("Crate Blast", null, 0, -4.5f, false, "Boom");
        Sprite(boom.boom);
        Box<CircleCollider2D>(boom.boom, 2, 0);
        boom.boom.AddComponent<Boom2>();
    }

    static GameObject Pickup(string name, float x, float y)
    {
        // Pickups have a dynamic body and a solid 0.6 box, so they fall from their starting
        // height. Bottom sits 0.35 below the centre, just past the box's lower edge at -0.3.
        var crate = Obj(name, null, x, y);
        Sprite(crate);
        Body(crate, false);
        Box<BoxCollider2D>(crate, 0.6f, 0.6f, false);
        Obj("Bottom", crate, 0, -0.35f);
        Sprite(Obj("Parachute", crate, 0, 0.8f));
        return crate;
    }

    static void Jets()
    {
        // The jet starts active at (9, 3.5) and is kinematic. It has a solid box and a larger
        // circle of radius 1.5 that starts disabled.
        var cuuTro = Obj("CuuTro").AddComponent<CuuTro>();
        var jet = Obj("Enemy Jet", null, 9, 3.5f, tag: "JetEnemy");
        cuuTro.jetEnemy = jet;
        Sprite(jet, "enemy jet");
        Body(jet, true);
        Box<BoxCollider2D>(jet, 1.2f, 0.5f);
        Box<CircleCollider2D>(jet, 1.5f, 0).enabled = false;
        var jetEnemy = jet.AddComponent<JetEnemy>();
        jetEnemy.smoke = Obj("Smoke", jet, active: false);
        jetEnemy.boom = Obj("Jet Explosion", jet, active: false);
        jetEnemy.jetEnemyDie = new Sprite("jet falling");
        jetEnemy.jetEnemyInvisibility = new Sprite("jet wreck");
        jetEnemy.jetEnemyRevival = new Sprite("enemy jet");
        jetEnemy.point1 = Obj("Jet Return Point", null, 9, 3.5f).transform;
        // Both planes are 1 by 4 triggers at the jet's height. Destroy Plane sits at x -13 and Zen
        // Plane at x 13, just beyond the edge markers at 11.5.
        Box<BoxCollider2D>(Obj("Destroy Plane", null, -13, 3.5f, tag: "DestroyPlane"), 1, 4);
        Box<BoxCollider2D>(Obj("Zen Plane", null, 13, 3.5f, tag: "ZenPlane"), 1, 4);

        // The bomber starts at x 1000, far outside the ground's span of -12 to 12.
        var bomber = Obj("Bomber", null, 1000, 5.5f);
        Sprite(bomber);
        Body(bomber, true);
        Box<BoxCollider2D>(bomber, 2, 0.6f);
        Audio(bomber, "jet roar");
        var phanLuc = bomber.AddComponent<PhanLuc>();
        phanLuc.zenBom = Obj("Bomb Bay", bomber, 0, -0.5f).transform;
        // The bomb is a template taken out of Engine's object list, like the enemy shells.
        phanLuc.bom = Engine.Prefab(Obj("Bomb", tag: "Bom"));
        Sprite(phanLuc.bom);
        Body(phanLuc.bom, false);
        Box<CircleCollider2D>(phanLuc.bom, 0.2f, 0);
        phanLuc.bom.AddComponent<LifeTime>().a = 3;
    }

    /// <summary>
    /// Builds a separate scene with a Controller and two characters 6 units apart. The Hero can be
    /// selected by mouse, and the Foe can be targeted by mouse and by AI.
    /// </summary>
    static void Characters()
    {
        Camera(false);
        Obj("Controller").AddComponent<Controller>();
        var hero = Character("Hero", -3);
        hero.AddComponent<SelectableByMouse>();
        Eyes(Obj("Eyes", hero, 0, 0.5f).AddComponent<EyesBlink>());
        var foe = Character("Foe", 3);
        foe.AddComponent<TargetableByMouse>();
        foe.AddComponent<TargetableByAI>();
    }

    /// <summary>
    /// CharController is added before Fighter, which is fine because its Awake, where it fetches
    /// Fighter, runs only after the scene is built. Alive starts at 100 health, and Colorable
    /// starts disabled.
    /// </summary>
    static GameObject Character(string name, float x)
    {
        var character = Obj(name, null, x, 0);
        Sprite(character);
        Box<BoxCollider2D>(character, 2, 2);
        character.AddComponent<CharController>();
        character.AddComponent<Fighter>();
        character.AddComponent<Alive>();
        character.AddComponent<Hero>();
        character.AddComponent<Colorable>().enabled = false;
        return character;
    }
}
