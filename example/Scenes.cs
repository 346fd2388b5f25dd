// The engine's list of levels: each builds its scene from the scripts of src/, as the Unity editor's
// scenes and prefabs would hold them. What the game does stays in the scripts; this only places
// objects and sets the fields that the scripts read.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register puts one builder per level index into Engine.Levels; Driver.Start calls it before
/// Engine.Start, so the index passed there picks the builder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 0 is also what Program builds when no non-negative number is given on the command
        // line.
        Engine.Levels[0] = Intro;
        Engine.Levels[1] = Game;
        Engine.Levels[2] = GameplayTest;
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are given as localPosition under the
    /// parent; a child at 0, 0, 0, such as a Muzzle under its Hand, gets localPosition zero.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The Renderer comes first and carries the shown flag. Driver.Screen skips any object whose
    /// renderer is disabled, so a sprite built with shown false (coin, gun icon, ball, zaorane)
    /// stays off the printed screen until a script turns its renderer on.
    /// </summary>
    static tk2dSprite Sprite(GameObject go, string sprite, bool shown = true)
    {
        go.AddComponent<Renderer>().enabled = shown;
        var s = go.AddComponent<tk2dSprite>();
        s.SetSprite(sprite);
        return s;
    }

    /// <summary>
    /// Driver.Screen prints the dimensions after the sprite name, as 240x60 for the magazine.
    /// </summary>
    static tk2dTiledSprite Tiled(GameObject go, string sprite, float width, float height)
    {
        go.AddComponent<Renderer>();
        var s = go.AddComponent<tk2dTiledSprite>();
        s.SetSprite(sprite);
        s.dimensions = new Vector2(width, height);
        return s;
    }

    /// <summary>
    /// The text given here is what Driver.Screen prints in quotes until a script changes it.
    /// </summary>
    static tk2dTextMesh Text(GameObject go, string text)
    {
        go.AddComponent<Renderer>();
        var t = go.AddComponent<tk2dTextMesh>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The box is 1 deep in z and is only used in the x-y plane; on false builds a collider that
    /// stays off until a script enables it.
    /// </summary>
    static Collider Box(GameObject go, float width, float height, bool on = true)
    {
        var c = go.AddComponent<Collider>();
        c.size = new Vector3(width, height, 1);
        c.enabled = on;
        return c;
    }

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Each sound gets its own child object, because AudioSource.Play logs "sound " followed by the
    /// object's name; the name given here is what that line shows.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent) => Obj(name, 0, 0, 0, parent).AddComponent<AudioSource>();

    /// <summary>
    /// The Renderer lets Driver.Screen list the system, but only while isPlaying: after Play at
    /// time 10 with the default duration 0.5 it is listed until time 10.5, and never before Play
    /// unless loop or playOnAwake changes that.
    /// </summary>
    static ParticleSystem Particles(string name, GameObject parent, float duration = 0.5f)
    {
        var go = Obj(name, 0, 0, 0, parent);
        go.AddComponent<Renderer>();
        var ps = go.AddComponent<ParticleSystem>();
        ps.duration = duration;
        return ps;
    }

    /// <summary>A particle prefab that plays when it is instantiated.</summary>
    static ParticleSystem ParticlePrefab(string name)
    {
        // Built with no parent, so the prefab is a root object of its own.
        var ps = Particles(name, null);
        ps.playOnAwake = true;
        Engine.MakePrefab(ps.gameObject);
        return ps;
    }

    /// <summary>
    /// The camera sits at z -10 with the default orthographicSize of 5, so it sees y from -5 to 5
    /// around its position. Camera.main returns the first object found with a Camera, and Driver
    /// turns tapped world points into pixels through it.
    /// </summary>
    static tk2dCamera Camera()
    {
        var go = Obj("Camera", 0, 0, -10);
        go.AddComponent<UnityEngine.Camera>();
        return go.AddComponent<tk2dCamera>();
    }

    /// <summary>Level 0: the logo and its fade.</summary>
    static void Intro()
    {
        Camera();
        var fade = Obj("Fade", 0, 0, -11);
        // Alpha 0 keeps the fade off the printed screen, since Driver.Screen skips alpha at or
        // below 0.
        Sprite(fade, "fade").color = new Color(0, 0, 0, 0);
        var logo = Obj("Logo", 0, 8, -10);
        Sprite(logo, "logo");
        // The logo script gets the fade object.
        logo.AddComponent<LogoScript>().Fade = fade;
    }

    /// <summary>Level 2: the gameplay test, a hand that shoots where it is tapped over two backgrounds.</summary>
    static void GameplayTest()
    {
        // The test script's fields are filled here.
        var test = Obj("TestGameplay", 0, 0).AddComponent<TestGameplay>();
        test.cameraObject = Camera();
        test.Backround1 = Obj("Background1", 0, 0, 10);
        Sprite(test.Backround1, "background");
        // The second background sits 14.65 units left of the first.
        test.Backround2 = Obj("Background2", -14.65f, 0, 10);
        Sprite(test.Backround2, "background");
        // At y -20 the bullet prefab lies outside the camera's view (y -5 to 5), though
        // Driver.Screen still lists it while its renderer is on.
        test.bulletPrefab = Obj("Bullet", 0, -20);
        Sprite(test.bulletPrefab, "bullet");
        Box(test.bulletPrefab, 0.3f, 0.15f);
        test.bulletPrefab.AddComponent<Rigidbody>();
        Engine.MakePrefab(test.bulletPrefab);
        test.Reka = Obj("Hand", 5, -1.7f, 0);
        Sprite(test.Reka, "reka_prawa");
        // The muzzle is a child of the hand, so it moves with it.
        test.lufa = Obj("Muzzle", 0, 0, 0, test.Reka);
        test.Crosshair = Obj("Crosshair", 0, 0, -1);
        Sprite(test.Crosshair, "crosshair");
        test.speed = 2;
    }

    /// <summary>Level 1: the game. GameManager comes first, so its Start runs before MyPlayer's and BackgroundManager's.</summary>
    static void Game()
    {
        var game = Obj("GameManager", 0, 0).AddComponent<GameManager>();
        // Fields the GameManager reads are set right after it is added.
        game.gameSpeed = 1;
        game.lng = SystemLanguage.English;
        var camera = Camera();
        Obj("Music", 0, 0).AddComponent<MusicManager>();

        var background1 = Obj("Background1", 0, 0, 10);
        Sprite(background1, "background");
        var background2 = Obj("Background2", -14.65f, 0, 10);
        Sprite(background2, "background");
        // The stick is parented to the first background, so it moves with it, and the hat is later
        // put on the stick.
        var stick = Obj("HatStick", 2, -1, -1, background1);
        Sprite(stick, "stick");

        // Player hands back the head for HatPowerUp and the muzzle for PlayerInputmanager.gun.
        Player(out var head, out var muzzle);
        Gui(camera.gameObject);

        var input = Obj("PlayerInput", 0, 0).AddComponent<PlayerInputmanager>();
        input.cameraObject = camera;
        input.gun = muzzle;

        // The Bullet tag is set on the prefab itself; the Blood and SubBlood particles become its
        // children.
        var bullet = Tagged(Obj("Bullet", 0, -20), "Bullet");
        Sprite(bullet, "bullet");
        Box(bullet, 0.3f, 0.15f);
        bullet.AddComponent<Rigidbody>();
        var bulletScript = bullet.AddComponent<Bullet>();
        bulletScript.m_damage = 1;
        bulletScript.blood = Particles("Blood", bullet);
        bulletScript.subblood = Particles("SubBlood", bullet);
        Engine.MakePrefab(bullet);
        var bullets = Obj("BulletManager", 0, 0).AddComponent<BulletManager>();
        bullets.bulletPrefab = bulletScript;
        // BulletManager keeps up to m_cacheMax, here 10.
        bullets.m_cacheMax = 10;

        var enemies = Obj("EnemiesManager", 0, 0).AddComponent<EnemiesManager>();
        // The three lists are made here, before any script adds to them.
        enemies.AllEnemies = new List<ZombieBasic>();
        enemies.Attackers = new List<ZombieBasic>();
        enemies.spawnedEnemies = new List<ZombieBasic>();
        // Arguments after the type: crawler flag, then initial health and walk speed; the crawler
        // is the only one built as ZombieCraul.
        enemies.Zombie1Prefab = Zombie("ZombieShaggy", EnemyType.Shaggy, false, 4, 1.2f);
        enemies.Zombie2Prefab = Zombie("ZombieMusle", EnemyType.Musle, false, 6, 0.8f);
        enemies.Zombie3Prefab = Zombie("ZombieNormal", EnemyType.Normal, false, 3, 1);
        enemies.Zombie4Prefab = Zombie("ZombieCrawler", EnemyType.Croul, true, 2, 0.8f);
        // Arguments: position, first 1, min 3, max 6, floorMin 1.5, floorMax 3, layer 1.
        var point1 = Spawner("SpawnPoint1", -10, -2.2f, 0, 1, 3, 6, 1.5f, 3, 1);
        point1.NormalZombie = point1.MusleZombie = true;
        var point2 = Spawner("SpawnPoint2", -11, -2.4f, 0.5f, 4, 4, 8, 2, 4, 2);
        point2.CroulZombie = point2.BirdZombie = true;
        enemies.SpawnPoints = new[] { point1, point2 };
        // The first spawn point is also handed over as a plain GameObject.
        enemies.SpawnPoint1 = point1.gameObject;

        var backgrounds = Obj("BackgroundManager", 0, 0).AddComponent<BackgroundManager>();
        // Three scream sources, each named for its log line.
        backgrounds.scream = new[] { Sound("Scream1", backgrounds.gameObject), Sound("Scream2", backgrounds.gameObject), Sound("Scream3", backgrounds.gameObject) };
        backgrounds.DelayTimer = 5;
        backgrounds.minRandomScreemDelay = 5;
        backgrounds.maxRandomScreemDelay = 15;
        backgrounds.leafsParticles = Particles("Leaves", backgrounds.gameObject);
        // With loop on, once the leaves are playing isPlaying stays true, so they stay listed as
        // particles.
        backgrounds.leafsParticles.playOnAwake = backgrounds.leafsParticles.loop = true;
        backgrounds.background1 = background1;
        backgrounds.background2 = background2;
        backgrounds.startScrollSpeed = 2;
        // The hat sits at the stick's origin as its child, and its collider lets it be hit.
        var hat = Obj("Hat", 0, 0, 0, stick);
        var hatPowerUp = hat.AddComponent<HatPowerUp>();
        hatPowerUp.HatSprite = Sprite(hat, "hat");
        Box(hat, 0.8f, 0.6f);
        hatPowerUp.PlayerHead = head;
        hatPowerUp.Stick = stick;
        backgrounds.Hat = hatPowerUp;

        CrossAd();

        // The end board is a child of the camera at y -12, below the view.
        var board = Obj("EndGameBoard", 0, -12, 10, camera.gameObject);
        Sprite(board, "board");
        var endBoard = board.AddComponent<EndGameBoard>();
        endBoard.Distance = Text(Obj("BoardDistance", 1, 1, -0.5f, board), "0");
        endBoard.Coins = Text(Obj("BoardCoins", 1, 0, -0.5f, board), "0");
        var again = Obj("PlayAgainButton", 0, -2, -1, board);
        Sprite(again, "play_again");
        Box(again, 3, 1.2f);
        again.AddComponent<PlayAgainButton>();

        var plane = Obj("Plane", 0, 0, 2);
        Sprite(plane, "plane");
        var air = plane.AddComponent<KorwinAir>();
        // The plane's start and end points lie 24 units apart on x, at the same height and depth.
        air.startPos = new Vector3(-12, 3.5f, 2);
        air.endPos = new Vector3(12, 3.5f, 2);
        air.planeSound = Sound("PlaneSound", plane);

        var special = Obj("SpecialSpawnPoint", -6, -2.3f, 0.2f);
        special.AddComponent<SpecialSpawner>();
        var spawnPoint = special.AddComponent<SpecialSpawnPoint>();
        // The crate prefab built by Crate becomes the box this spawn point uses.
        spawnPoint.box = Crate();
        spawnPoint.startingLayerName = StartLayerName.Special1;

        Boss();

        var wipler = Obj("WiplerButton", 7.5f, -4.2f, -1);
        Sprite(wipler, "wipler");
        Box(wipler, 1.2f, 1.2f);
        // The text starts at "0"; WiplerButton.Start writes its Wiplers count, also 0, into it.
        wipler.AddComponent<WiplerButton>().WiplersText = Text(Obj("WiplersText", 0.6f, -0.3f, -0.1f, wipler), "0");

        var cloud = Obj("Cloud", -8, 3.8f, 9);
        Sprite(cloud, "cloud");
        // The cloud is given a walk speed of 0.3.
        cloud.AddComponent<WalkScript>().speed = 0.3f;
    }

    /// <summary>
    /// first, min and max go to the spawn timing fields, floorMin and floorMax to the two Total
    /// fields, in that order.
    /// </summary>
    static SpawnPoint Spawner(string name, float x, float y, float z, float first, float min, float max, float floorMin, float floorMax, int layer)
    {
        var point = Obj(name, x, y, z).AddComponent<SpawnPoint>();
        point.firstSpawn = first;
        point.minRandomDelay = min;
        point.maxRandomDelay = max;
        point.TotalminRandomDelay = floorMin;
        point.TotalmaxRandomDelay = floorMax;
        point.layer = layer;
        return point;
    }

    static MyPlayer Player(out GameObject head, out GameObject muzzle)
    {
        // Tagged "Player" and boxed 1 by 2 around its position.
        var go = Tagged(Obj("Player", 5, -2, 0), "Player");
        Sprite(go, "player");
        Box(go, 1, 2);
        var player = go.AddComponent<MyPlayer>();
        // Driver.Screen prints this Animator's "State" integer, 0 until a script sets it.
        player.PlayerAnimator = go.AddComponent<Animator>();
        player.HandPositionBasic = new Vector3(-0.3f, 0.3f, -0.1f);
        player.HandPositionShootgun = new Vector3(-0.4f, 0.25f, -0.1f);
        // The hand starts at HandPositionBasic, so its local position matches that field.
        var hand = Obj("Hand", -0.3f, 0.3f, -0.1f, go);
        player.ShooterHand = Sprite(hand, "reka_prawa");
        muzzle = Obj("Muzzle", 0, 0, 0, hand);
        head = Obj("PlayerHead", 0, 1, 0, go);
        player.reload = Sound("ReloadSound", go);
        // Two pistol shot sources are given as an array.
        player.shoot = new[] { Sound("PistolShot1", go), Sound("PistolShot2", go) };
        player.TommyShoot = Sound("TommyShot", go);
        player.ShotgunShoot = Sound("ShotgunShot", go);
        player.AK47Shoot = Sound("AK47Shot", go);
        player.UZIShoot = Sound("UZIShot", go);
        player.coinCollectSound = Sound("CoinSound", go);
        player.hatCollectSound = Sound("HatSound", go);
        return player;
    }

    static void Gui(GameObject camera)
    {
        var gui = Obj("GUIManager", 0, 0).AddComponent<GUIManager>();
        var title = Sprite(Obj("Title", 0, 2.5f, 0), "title");
        var play = Obj("PlayButton", 0, 0.3f, 0);
        gui.playSprite = Sprite(play, "play");
        Box(play, 3, 1.2f);
        play.AddComponent<PlayButton>();
        gui.tableButton = Sprite(Obj("TableButton", -3, -2.5f, 0), "table");
        Box(gui.tableButton.gameObject, 1.5f, 1.5f);
        gui.achivementsButton = Sprite(Obj("AchievementsButton", 0, -2.5f, 0), "achievements");
        Box(gui.achivementsButton.gameObject, 1.5f, 1.5f);
        var facebook = Obj("FacebookButton", 3, -2.5f, 0);
        gui.facebookButton = Sprite(facebook, "facebook");
        Box(facebook, 1.5f, 1.5f);
        facebook.AddComponent<facebookButton>();
        // GuiSprites holds the five menu sprites: title, play, table, achievements, facebook.
        gui.GuiSprites = new[] { title, gui.playSprite, gui.tableButton, gui.achivementsButton, gui.facebookButton };
        gui.DistanceText = Text(Obj("DistanceText", -6, 4.4f, -1), "");
        gui.CoinsText = Text(Obj("CoinsText", -6, 3.7f, -1), "");
        gui.CoinGUI = Sprite(Obj("CoinIcon", -7.5f, 3.7f, -1), "coin");
        gui.magazineSprite = Tiled(Obj("Magazine", -7.5f, -4.4f, -1), "PistolBulletsBig", 240, 60);
        // The hat indicator shares the magazine's position.
        gui.hatIndicator = Sprite(Obj("HatIndicator", -7.5f, -4.4f, -1), "hat_infinit");
        // Built hidden; GUIManager.ShowZaorane, which WiplerButton calls after using a Wipler, is
        // where it is meant to appear.
        gui.zaoraneEffect = Sprite(Obj("Zaorane", 0, 1, -2), "zaorane", false);
        gui.Life = Sprite(Obj("LifeIcon", 2, 4.4f, -1), "life");
        gui.LifeBarDown = Sprite(Obj("LifeBarDown", 4, 4.4f, -1), "lifebar_down");
        // The upper bar is at z -1.1, 0.1 nearer the camera than the lower bar it covers.
        gui.LifeBarUp = Tiled(Obj("LifeBarUp", 4, 4.4f, -1.1f), "lifebar_up", 297, 35);

        var pauseButton = Obj("PauseButton", 8.2f, 4.4f, -3);
        Sprite(pauseButton, "pause");
        Box(pauseButton, 1, 1);
        var pause = pauseButton.AddComponent<PuseButton>();
        // At y 15 the curtain lies above the view (y -5 to 5).
        pause.PouseCurtain = Obj("PauseCurtain", 0, 15, -2);
        Tiled(pause.PouseCurtain, "curtain", 1280, 720);
        pause.PauseText = Obj("PauseText", 0, 0, -2.5f);
        Text(pause.PauseText, "PAUSE");
    }

    static void CrossAd()
    {
        // The ad root sits at y -10, below the view, and its curtain and buttons move with it as
        // children.
        var go = Obj("CrossAd", 0, -10, 5);
        var ad = go.AddComponent<CrossAd>();
        // In front of the menu and behind the four buttons, the curtain takes the taps that reach it.
        ad.Curtain = Tiled(Obj("CrossAdCurtain", 0, 0, -5.5f, go), "curtain", 1280, 720);
        Box(ad.Curtain.gameObject, 17.8f, 10);
        // Each button's sprite name is its object name in lower case, and each gets a 2.5 by 1.2
        // box at z -6, in front of the curtain.
        CrossAdButton Button(string name, float x, float y, CrossAdButtonType type)
        {
            var button = Obj(name, x, y, -6, go);
            Sprite(button, name.ToLowerInvariant());
            Box(button, 2.5f, 1.2f);
            var b = button.AddComponent<CrossAdButton>();
            b.buttonType = type;
            return b;
        }
        ad.AdButton = Button("AdGameButton", -2.5f, 1, CrossAdButtonType.AdGame);
        ad.RateButton = Button("RateButton", 2.5f, 1, CrossAdButtonType.Rate);
        ad.QuitButton = Button("QuitButton", -2.5f, -2, CrossAdButtonType.Quit);
        ad.CancelButton = Button("CancelButton", 2.5f, -2, CrossAdButtonType.Cancel);
    }

    /// <summary>A zombie prefab: sprite and Animator, head, body and legs colliders, a coin, sounds and a particle.</summary>
    static ZombieBasic Zombie(string name, EnemyType type, bool crawler, int health, float speed)
    {
        // The prefab rests at y -30, below the view.
        var go = Obj(name, 0, -30);
        Sprite(go, name.ToLowerInvariant());
        // ZombieCraul derives from ZombieBasic, so either fits the zombie variable.
        var zombie = crawler ? go.AddComponent<ZombieCraul>() : go.AddComponent<ZombieBasic>();
        zombie.type = type;
        zombie.anim = go.AddComponent<Animator>();
        zombie.initialHealth = health;
        zombie.walkSpeed = speed;
        EnemyCollider Part(string part, BodyPartCollider kind, float x, float y, float width, float height)
        {
            var p = Tagged(Obj(part, x, y, 0, go), "Enemy");
            Box(p, width, height);
            var c = p.AddComponent<EnemyCollider>();
            c.zombie = zombie;
            c.ColliderType = kind;
            return c;
        }
        // Zombies walk toward +x, so the crawler's parts lie along x with the head in front at
        // +0.6; the upright ones are stacked in y with the head on top at 1.1.
        zombie.colliders = crawler
            ? new[] { Part("Head", BodyPartCollider.Head, 0.6f, 0, 0.5f, 0.5f), Part("Body", BodyPartCollider.Body, -0.1f, 0, 0.9f, 0.5f), Part("Legs", BodyPartCollider.Legs, -0.8f, 0, 0.5f, 0.5f) }
            : new[] { Part("Head", BodyPartCollider.Head, 0, 1.1f, 0.6f, 0.6f), Part("Body", BodyPartCollider.Body, 0, 0.3f, 0.7f, 1), Part("Legs", BodyPartCollider.Legs, 0, -0.55f, 1, 0.7f) };
        // The coin starts hidden with its collider off; ZombieBasic.Enable swaps in a fresh copy
        // when this one has already popped.
        var coin = Obj("Coin", 0, 2, 0, go);
        Sprite(coin, "coin", false);
        Box(coin, 0.6f, 0.6f, false);
        zombie.coin = coin.AddComponent<Coin>();
        zombie.coin.CoinParent = go;
        zombie.sounds = go.AddComponent<ZombieSounds>();
        zombie.sounds.hit = Sound("ZombieHit", go);
        zombie.sounds.die = Sound("ZombieDie", go);
        // The headshot particle is a child of the zombie, not a prefab of its own.
        zombie.headshotParticle = Particles("Headshot", go);
        Engine.MakePrefab(go);
        return zombie;
    }

    /// <summary>The airdropped crate prefab, with its gun icon hidden until it breaks.</summary>
    static GunBox Crate()
    {
        // Tagged "Destructible", with a box energy of 2.
        var go = Tagged(Obj("Crate", 0, -30), "Destructible");
        var box = go.AddComponent<GunBox>();
        box.BoxSprite = Sprite(go, "box");
        Box(go, 1.2f, 1.2f);
        box.boxEnergy = 2;
        var icon = Obj("GunIcon", -0.9f, 0.52f, -0.5f, go);
        // The gun icon and its collider start off, waiting for the crate to break.
        box.GunSprite = Sprite(icon, "gun1", false);
        Box(icon, 1, 0.8f, false);
        icon.AddComponent<GunIcon>().GunCollected = Sound("GunCollected", icon);
        box.BoxHit = Sound("BoxHit", go);
        box.BoxDestroyed = Sound("BoxDestroyed", go);
        // The hit and explode particles are separate prefabs, played from their start when made.
        box.hitParticle = ParticlePrefab("BoxHitParticle");
        box.explodeParticle = ParticlePrefab("BoxExplodeParticle");
        Engine.MakePrefab(go);
        return box;
    }

    static void Boss()
    {
        // The boss starts at x -14, left of the view.
        var go = Obj("Boss", -14, -1.6f, 0.3f);
        Sprite(go, "boss");
        var boss = go.AddComponent<Boss>();
        boss.anim = go.AddComponent<Animator>();
        boss.bossType = BossType.Tusk;
        boss.initialHealth = 20;
        boss.walkSpeed = 1.5f;
        boss.DistanceStart = 120;
        boss.DistanceInterval = 100;
        // One spark prefab is shared by every boss collider.
        var spark = ParticlePrefab("BossSpark");
        BossCollider Part(string name, BossColliderType type, float x, float y, float width, float height)
        {
            var p = Tagged(Obj(name, x, y, -0.1f, go), "Enemy");
            Box(p, width, height);
            var c = p.AddComponent<BossCollider>();
            c.boss = boss;
            c.ColliderType = type;
            c.hitParticle = spark;
            return c;
        }
        boss.bodyParts = new[] { Part("BossHead", BossColliderType.Head, 0.1f, 1.3f, 0.8f, 0.8f).gameObject, Part("BossBody", BossColliderType.Body, 0.1f, 0, 1.2f, 1.6f).gameObject };
        // The held ball is a boss collider too, with its own sprite.
        boss.BallToHide = Part("HeldBall", BossColliderType.Ball, 0.9f, 0.2f, 0.5f, 0.5f).gameObject;
        Sprite(boss.BallToHide, "ball");
        // The thrown ball is a separate root object: hidden, collider off, and kept out of
        // gravity.
        var ball = Tagged(Obj("Ball", 0, -30, -0.2f), "Destructible");
        Sprite(ball, "ball", false);
        Box(ball, 0.5f, 0.5f, false);
        ball.AddComponent<Rigidbody>().useGravity = false;
        boss.BallBullet = ball.AddComponent<BallScript>();
        boss.BallBullet.hitParticle = ParticlePrefab("BallHitParticle");
        // Four boss sounds, each named for its log line.
        boss.sAttack = Sound("BossAttack", go);
        boss.sHit = Sound("BossHit", go);
        boss.sJel = Sound("BossShield", go);
        boss.sDie = Sound("BossDie", go);
    }
}
