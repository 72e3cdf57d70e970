// The example's two scenes, "Main" and "Game", built in code in place of Unity's scene files: just the objects
// that the scripts look up or bind, with their fields and the buttons' clicks wired as the inspector would.
// Art is blank placeholder sprites.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Stores builders rather than objects, so each LoadScene runs the builder again and the scene
    /// starts from fresh objects; the icon URLs are captured once for every later load of Main.
    /// </summary>
    public static void Register(string[] icons)
    {
        Engine.Scenes["Main"] = () => BuildMain(icons);
        Engine.Scenes["Game"] = BuildGame;
    }

    static void BuildMain(string[] icons)
    {
        Transform canvas = Obj("Canvas", null).transform;
        MainManager mm = Obj("MainManager", null).AddComponent<MainManager>();
        mm.blackPanel = Obj("BlackPanel", canvas).AddComponent<Animator>();
        // The three panels start hidden, and the host's click finds only buttons whose parents are
        // all active, so Play answers only once Main is shown.
        mm.Main = Obj("Main", canvas, active: false);
        Btn("Play", mm.Main.transform, () => mm.Button("Play"));
        mm.SelectChallenge = Obj("SelectChallenge", canvas, active: false);
        mm.SelectEndless = Obj("SelectEndless", canvas, active: false);
        Transform challenges = mm.SelectChallenge.transform, endless = mm.SelectEndless.transform;
        // Both panels get a button named ChangeMode; a click goes to the first active one, so
        // whichever panel is shown answers.
        Btn("ChangeMode", challenges, () => mm.Button("ChangeMode"));
        Btn("ChangeMode", endless, () => mm.Button("ChangeMode"));
        Btn("Left", challenges, () => mm.SelectDifficulty("Left"));
        Btn("Right", challenges, () => mm.SelectDifficulty("Right"));
        mm.DifficlySprite = new[] { Art("Easy"), Art("Normal"), Art("Hard") };
        mm.DifficlyImage = Obj("Difficulty", challenges).AddComponent<Image>();
        mm.DifficlyImage.sprite = mm.DifficlySprite[0];
        mm.AllChallengeObj = new GameObject[6];
        mm.AllEndnessObj = new GameObject[6];
        mm.StarsTitle = new Text[6];
        for (int i = 0; i < 6; i++)
        {
            // The copy gives each lambda its own number: a for loop shares one variable, so
            // without it every button would call LoadChallenge(6).
            int index = i;
            // Children: 0-2 images, 3 the new-level mark, 4 the title, 5 the lock.
            mm.AllChallengeObj[i] = ChoiceButton("Challenge" + i, challenges, () => mm.LoadChallenge(index));
            Obj("NewLevel", mm.AllChallengeObj[i].transform);
            Label("Title", mm.AllChallengeObj[i].transform);
            Obj("Lock", mm.AllChallengeObj[i].transform);
            // Children: 0-2 images, 3 the stars, 4 the lock.
            mm.AllEndnessObj[i] = ChoiceButton("Endless" + i, endless, () => mm.LoadChallenge(index));
            mm.StarsTitle[i] = Label("Stars", mm.AllEndnessObj[i].transform);
            Obj("Lock", mm.AllEndnessObj[i].transform);
        }
        // Starts hidden; the six packs below are hidden too, each a child of ChallengePack.
        mm.NewLevelPopap = Obj("NewLevelPopap", canvas, active: false);
        mm.NewLevelPopap.AddComponent<Animator>();
        Btn("CloseNewLevelPopap", mm.NewLevelPopap.transform, () => mm.Button("CloseNewLevelPopap"));
        mm.ChallengePack = Obj("ChallengePack", mm.NewLevelPopap.transform);
        for (int i = 0; i < 6; i++)
            Obj("Pack" + i, mm.ChallengePack.transform, active: false);
        MyADS ads = Obj("MyADS", canvas).AddComponent<MyADS>();
        ads.wwwIcon = icons;
        // One clickable icon per URL, in argument order, each opening its own URL; ads.sprite[i]
        // is the Image of Icon i, and with no arguments both arrays are empty.
        ads.sprite = icons.Select((url, i) => Btn("Icon" + i, ads.transform, () => ads.OpenUrl(url)).AddComponent<Image>()).ToArray();
    }

    static void BuildGame()
    {
        GameObject camera = Obj("Main Camera", null);
        // The tag is what lets Camera.main find this object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Collected stars look this object up by name and play its sound, so it must stay an
        // active root named StarSound.
        Obj("StarSound", null).AddComponent<AudioSource>();
        Obj("Admob_Runner", null).AddComponent<Admob_Runner>();
        Transform canvas = Obj("Canvas", null).transform;
        GameManager gm = Obj("GameManager", null).AddComponent<GameManager>();
        // The camera's Animator, also handed to every cannon of challenge 5 below.
        gm.Cam = camera.AddComponent<Animator>();
        gm.HitSound = Obj("HitSound", null).AddComponent<AudioSource>();
        gm.Bg = Obj("Bg", canvas).AddComponent<Image>();
        gm.BgSprite = new[] { Art("Background0"), Art("Background1") };
        gm.EnemyLogo = Obj("EnemyLogo", canvas).AddComponent<Image>();
        gm.EnemySprite = Enumerable.Range(0, 6).Select(i => Art("Enemy" + i)).ToArray();
        gm.SpriteTimerMode = Art("TimerMode");
        gm.BlackPanel = Obj("BlackPanel", canvas).AddComponent<Animator>();
        // The windows start hidden; their buttons can be clicked only while the window is active.
        gm.Tutorial = Obj("Tutorial", canvas, active: false);
        Btn("CloseTutorial", gm.Tutorial.transform, () => gm.Button("CloseTutorial"));
        gm.VsWindow = Obj("VsWindow", canvas, active: false);
        gm.ReadyWindow = Obj("ReadyWindow", canvas, active: false);
        gm.GameOverWindow = Obj("GameOverWindow", canvas, active: false);
        Btn("Restart", gm.GameOverWindow.transform, () => gm.Button("Restart"));
        Btn("Home", gm.GameOverWindow.transform, () => gm.Button("Home"));
        gm.VideoButton = Btn("VideoButton", gm.GameOverWindow.transform, () => gm.Button("Respawn"));
        gm.WinGameWindow = Obj("WinGameWindow", canvas, active: false);
        Btn("Complite", gm.WinGameWindow.transform, () => gm.Button("Complite"));
        gm.PauseWindow = Obj("PauseWindow", canvas, active: false);
        gm.PauseWindow.AddComponent<Animator>();
        Btn("ClosePause", gm.PauseWindow.transform, () => gm.Button("ClosePause"));
        // A second button named Home; a click reaches the first active one, so which of the two
        // answers depends on which window is open.
        Btn("Home", gm.PauseWindow.transform, () => gm.Button("Home"));
        gm.PauseButton = Btn("PauseButton", canvas, () => gm.Button("OpenPause"));
        gm.TimerTitle = Label("TimerTitle", Obj("Timer", canvas).transform);
        gm.StarsTitle = Label("StarsTitle", Obj("Stars", canvas).transform);
        gm.RecordPanel = Obj("RecordPanel", canvas);
        Label("Record", gm.RecordPanel.transform);

        // Prefabs wait under an inactive holder, out of play; their clones are roots.
        Transform prefabs = Obj("Prefabs", null, active: false).transform;
        // Challenge 0's player counts its own stars; the others' stars count themselves.
        GameObject star = Body("Star", prefabs, "Star", 0, 0, true);
        GameObject collected = Body("Star", prefabs, "Star", 0, 0, true);
        // The only difference between the two prefabs is this Star component.
        collected.AddComponent<Star>();
        // Six roots, Game0 to Game5, one per challenge, all built active.
        gm.Games = Enumerable.Range(0, 6).Select(i => Obj("Game" + i, null)).ToArray();

        // 0: the cat bounces; the player dodges it and collects stars.
        Transform game = gm.Games[0].transform;
        Body("Player", game, "Player", 0, -1.33f, true).AddComponent<Player_Challenge_1>().gameObject.AddComponent<Animator>();
        GameObject cat = Body("Cat", game, "Enemy", 0, 2, true);
        cat.AddComponent<Rigidbody2D>();
        cat.AddComponent<Enemy_Challenge_1>();
        Body("CatShadow", game, "Untagged", 0, -1.8f, true);
        // "contact Cat Ground" arrives as OnTriggerEnter2D on both, since the cat's collider is a
        // trigger even though the ground's is not.
        Body("Ground", game, "Ground", 0, -2, false);
        Obj("StarSpawner", game).AddComponent<Enemy_Challenge_5>().Star = star;

        // 1: enemies slide in; the player shoots them before their timer runs out.
        game = gm.Games[1].transform;
        Player_Challenge_2 shooter = Body("Player", game, "Player", 0, -3, true).AddComponent<Player_Challenge_2>();
        shooter.gameObject.AddComponent<Animator>();
        // Local (0, 0.5) under a player at (0, -3) puts the aim at (0, -2.5) in the world.
        shooter.Aim = Obj("Aim", shooter.transform, 0, 0.5f);
        shooter.trailMaterial = new Material { name = "Trail" };
        GameObject target = Body("Enemy", prefabs, "Enemy", 0, 0, true);
        EnemyTrigger trigger = target.AddComponent<EnemyTrigger>();
        trigger.impactSprite = Art("Impact");
        // A clone of this enemy gets its own WarningImage child, and the clone's field is remapped
        // to that child.
        trigger.WarningImage = Obj("WarningImage", target.transform, active: false);
        Enemy_Challenge_2 wave = Obj("Enemies", game).AddComponent<Enemy_Challenge_2>();
        wave.EnemyObj = target;
        wave.Count = 3;
        wave.Star = collected;

        // 2: the joystick moves the player between groups of enemies.
        game = gm.Games[2].transform;
        Player_Challenge_3 runner = Body("Player", game, "Player", 0, -1, true).AddComponent<Player_Challenge_3>();
        runner.gameObject.AddComponent<Animator>();
        runner.joystick = Obj("Joystick", game).AddComponent<PlayerMoveJoystick>();
        // The joystick and Game2 sit at the origin, so the zone's position is (540, 480) in screen
        // pixels; a touch at (600, 500) is (60, 20) relative to it.
        runner.joystick.InputZone = Obj("InputZone", runner.joystick.transform, 540, 480).AddComponent<Image>();
        // Reading rectTransform adds a RectTransform on first use; 1080 by 960 is the whole width
        // and half the height of the 1920-high screen.
        runner.joystick.InputZone.rectTransform.sizeDelta = new Vector2(1080, 960);
        Enemy_Challenge_3 groups = Obj("Enemies", game).AddComponent<Enemy_Challenge_3>();
        groups.EnemyObj = Body("Enemy", prefabs, "Enemy", 0, 0, true);
        // Three spawn points a side, at x = -2 and 2 and heights 1.5, 0 and -1.5, all named Left
        // or Right.
        groups.pointsRespawn0 = new[] { 1.5f, 0, -1.5f }.Select(y => Obj("Left", game, -2, y).transform).ToArray();
        groups.pointsRespawn1 = new[] { 1.5f, 0, -1.5f }.Select(y => Obj("Right", game, 2, y).transform).ToArray();
        groups.Star = collected;

        // 3: fruit is thrown from the sides; the player jumps over it.
        game = gm.Games[3].transform;
        // This player's collider is solid, and so is the ground's, so their contacts arrive as
        // OnCollision messages.
        GameObject jumper = Body("Player", game, "Player", 0, -1.5f, false);
        jumper.AddComponent<Rigidbody2D>();
        Player_Challenge_4 hopper = jumper.AddComponent<Player_Challenge_4>();
        hopper.Shadow = Body("Shadow", game, "Untagged", 0, -1.9f, true).transform;
        hopper.PlayerSprite = new[] { Art("PlayerGround"), Art("PlayerAir") };
        Body("Ground", game, "Ground", 0, -2, false);
        Enemy_Challenge_4 thrower = Obj("Thrower", game).AddComponent<Enemy_Challenge_4>();
        // Spawn points at x = -3 and 3, 1.5 below the center, each given a hidden child named
        // Warning.
        thrower.SpawnPoint = new[] { -3f, 3f }.Select(x => Obj("SpawnPoint", game, x, -1.5f).transform).ToArray();
        foreach (Transform point in thrower.SpawnPoint)
            Obj("Warning", point, active: false);
        // Solid fruit tagged Enemy, so its contact with the solid player comes as a collision.
        thrower.Fruit = Body("Fruit", prefabs, "Enemy", 0, 0, false);
        thrower.Fruit.AddComponent<Rigidbody2D>();
        thrower.fruitSprite = new[] { Art("Apple"), Art("Pear") };
        thrower.Star = collected;

        // 4: two enemies drift between the walls.
        game = gm.Games[4].transform;
        Body("Player", game, "Player", 0, -1.33f, true).AddComponent<Player_Challenge_5>().gameObject.AddComponent<Animator>();
        for (int i = 1; i <= 2; i++)
        {
            // Enemy1 starts at (-1, 1) and Enemy2 at (1, 2).
            GameObject drifter = Body("Enemy" + i, game, "Enemy", i == 1 ? -1 : 1, i, false);
            drifter.AddComponent<Rigidbody2D>();
            drifter.AddComponent<Enemy_Ch5>();
        }
        // Trigger walls tagged Wall at y = 3 and y = -2; a drifter touching one gets
        // OnTriggerEnter2D.
        Body("WallTop", game, "Wall", 0, 3, true);
        Body("WallBottom", game, "Wall", 0, -2, true);
        Obj("StarSpawner", game).AddComponent<Enemy_Challenge_5>().Star = collected;

        // 5: cannons shoot at the player.
        game = gm.Games[5].transform;
        GameObject aimedAt = Body("Player", game, "Player", 0, -1.5f, false);
        aimedAt.AddComponent<Animator>();
        aimedAt.AddComponent<Player_Challenge_5>();
        Body("Ground", game, "Ground", 0, -2, false);
        // Boom and Bullet are separate prefabs, so a cloned bullet keeps pointing at the Boom
        // prefab itself, which lies outside the bullet's hierarchy.
        GameObject boom = Obj("Boom", prefabs);
        boom.AddComponent<DestroyObj>().Delay = 0.5f;
        GameObject bullet = Body("Bullet", prefabs, "Untagged", 0, 0, false);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<BulletCh6>().BoomEffect = boom;
        Challenge_6_Manager cannons = Obj("Cannons", game).AddComponent<Challenge_6_Manager>();
        cannons.Star = collected;
        cannons.Cannons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // i * 2 - 2 spreads the cannons at x = -2, 0 and 2, with y = 3 within Cannons.
            cannons.Cannons[i] = Obj("Cannon" + i, cannons.transform, i * 2 - 2, 3);
            cannons.Cannons[i].AddComponent<Animator>();
            cannons.Cannons[i].AddComponent<AudioSource>();
            Enemy_Challenge_6 cannon = cannons.Cannons[i].AddComponent<Enemy_Challenge_6>();
            cannon.Bullet = bullet;
            cannon.Player = aimedAt.transform;
            cannon.camAnim = gm.Cam;
            cannon.NameAnimation = "CannonPose";
            cannon.ZRot = -90;
            cannon.targetPos = Obj("Mount", cannon.transform).transform;
            cannon.Cannon = Obj("Barrel", cannon.transform).transform;
            // FirePos sits 0.5 below the barrel and moves with it; the stub's position ignores the
            // barrel's rotation, so it does not swing with its turn.
            cannon.FirePos = Obj("FirePos", cannon.Cannon, 0, -0.5f).transform;
        }
    }

    /// <summary>
    /// Parents first and then sets localPosition, so x and y are relative to the parent, or world
    /// coordinates for a root; active sets only this object's own flag.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector2(x, y);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Every sprite is 100 by 100 pixels, 1 by 1 world unit, named after its texture.
    /// </summary>
    static Sprite Art(string name) => Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));

    /// <summary>
    /// Each body gets a sprite named after it and a circle collider of the default radius 0.5;
    /// trigger chooses whether contacts come as trigger or collision messages.
    /// </summary>
    static GameObject Body(string name, Transform parent, string tag, float x, float y, bool trigger)
    {
        GameObject g = Obj(name, parent, x, y);
        g.tag = tag;
        g.AddComponent<SpriteRenderer>().sprite = Art(name);
        g.AddComponent<CircleCollider2D>().isTrigger = trigger;
        return g;
    }

    static Text Label(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

    static GameObject Btn(string name, Transform parent, System.Action onClick)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    /// <summary>
    /// The images are added first so they become children 0 to 2, ahead of any children the caller
    /// adds.
    /// </summary>
    static GameObject ChoiceButton(string name, Transform parent, System.Action onClick)
    {
        GameObject g = Btn(name, parent, onClick);
        for (int i = 0; i < 3; i++)
            Obj("Image" + i, g.transform).AddComponent<Image>();
        return g;
    }
}
