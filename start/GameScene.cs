// The example host's scene: the engine's part, not game code. It builds in code what the engine would load
// from the scene file: one object per manager with its real component, the screens and panels with the
// parent chains the scripts walk, and the prefabs (inactive, under one "Prefabs" root) with their real
// components and tags. References that a scene wires by hand are filled generically where they are plain
// (a child object of the field's name holding that component); the rest are wired below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what the console needs after the build: the canvas, the screens that Show reports on, and
/// the inactive prefab root. An instance is only complete after Build, since Make fills these
/// fields.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Root of every screen; it carries UIManager. Make sets it before MakeScreens, because Screen
    /// parents each new screen to canvas.transform.
    /// </summary>
    public GameObject canvas;
    /// <summary>
    /// Every object made through Screen, in creation order. GameConsole.Show walks this list and
    /// prints only the entries that are active in the hierarchy.
    /// </summary>
    public readonly List<GameObject> screens = new List<GameObject>();
    /// <summary>
    /// Inactive root under which Effect, PowerUp, Popup, Tile, Block and BossPrefab place their
    /// objects. Make must set it before any of them is called.
    /// </summary>
    Transform prefabs;

    /// <summary>Builds the scene, loads it (Awake and OnEnable of every active script) and runs its first
    /// frame (Start).</summary>
    public static GameScene Build()
    {
        // Reset comes first so that nothing from an earlier build is still registered when the new
        // scene begins.
        EngineHost.Reset();
        EngineHost.BeginScene();
        var scene = new GameScene();
        // Make runs between BeginScene and EndScene, so every object exists and is wired before
        // the load step runs Awake and OnEnable on it.
        scene.Make();
        EngineHost.EndScene();
        // This one frame is the scene's first one, in which Start runs. Build returns only after
        // it.
        EngineHost.Frame();
        return scene;
    }

    /// <summary>
    /// Field types that Fill creates on its own: a child object holding that component, or three of
    /// them for an array. Fields of any other type must be wired by hand in Make.
    /// </summary>
    static readonly Type[] Plain = { typeof(Text), typeof(Image), typeof(Slider), typeof(Button), typeof(Transform), typeof(RectTransform),
        typeof(GameObject), typeof(SpriteRenderer), typeof(TextMesh), typeof(Animator), typeof(AudioSource), typeof(ParticleSystem) };

    /// <summary>
    /// Every object gets a RectTransform first, then the given components in order. A null parent
    /// leaves it at the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        // Passing false keeps the new object's local position, rotation and scale as they are
        // instead of recomputing them to hold its world placement.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Panel(string name, Transform parent, bool active, params Type[] components)
    {
        // Animator and Image always come before the extra components, so every panel and screen
        // can be animated and shown as an image.
        GameObject go = Obj(name, parent, new[] { typeof(Animator), typeof(Image) }.Concat(components).ToArray());
        // The active state is set after creation, so a screen made inactive never has its scripts
        // woken during the load.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Assigns a field by name, public or not, on the object's runtime type. A name that is not a
    /// field there gives a null FieldInfo, and the SetValue call then throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(target, value);
    }

    /// <summary>Each empty plain reference of the component gets a child object of the field's name holding
    /// that component (an Animator too, as the scripts play animations on many of them).</summary>
    static void Fill(Component c)
    {
        // The walk climbs from the component's type through its base types, but only while they
        // are global-namespace types of this assembly, so engine base classes are never scanned.
        // DeclaredOnly together with the walk means each field is seen once.
        for (Type t = c.GetType(); t != null && t.Assembly == typeof(GameScene).Assembly && t.Namespace == null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields the engine would serialize are considered: public ones, or
                // non-public ones marked SerializeField.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                // The `!o` test uses UnityEngine.Object's bool conversion, so a destroyed object
                // counts as empty just like null. A reference that is already set is never
                // replaced, which is why Make wires its special cases before calling Fill.
                if (Plain.Contains(ft) && (value == null || value is UnityEngine.Object o && !o))
                {
                    f.SetValue(c, Make(ft, f.Name, c.transform));
                }
                else if (ft.IsArray && Plain.Contains(ft.GetElementType()) && (value == null || ((Array)value).Length == 0))
                {
                    // A null or empty array gets exactly three elements, named after the field
                    // plus an index. For a field x the children are x0, x1 and x2 under the
                    // component's object.
                    Array a = Array.CreateInstance(ft.GetElementType(), 3);
                    for (int i = 0; i < 3; i++) a.SetValue(Make(ft.GetElementType(), f.Name + i, c.transform), i);
                    f.SetValue(c, a);
                }
                else if (ft == typeof(Sprite) && value == null)
                {
                    // A Sprite field is only checked for null. It gets a sprite named after the
                    // field, with no object behind it.
                    f.SetValue(c, new Sprite(f.Name));
                }
            }
        }
    }

    static object Make(Type type, string name, Transform parent)
    {
        // Requests for a plain object or a transform build the same object with Animator and
        // Image. They differ only in whether the object or its transform is returned.
        if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
        {
            GameObject plain = Obj(name, parent, typeof(Animator), typeof(Image));
            return type == typeof(GameObject) ? (object)plain : plain.transform;
        }
        // The Animator is added next to the requested component unless the requested type is
        // Animator itself, so the object never asks for two Animators.
        GameObject go = Obj(name, parent, type == typeof(Animator) ? new[] { type } : new[] { type, typeof(Animator) });
        Component made = go.GetComponent(type);
        // A SpriteRenderer gets a sprite named after its object, so it never starts blank.
        if (made is SpriteRenderer sr) sr.sprite = new Sprite(name);
        return made;
    }

    GameObject Effect(string name, string tag = "Untagged")
    {
        // The effect sits under the inactive prefab root and carries a particle system plus
        // DestroyParticle. afterseconds is set to 1 for every effect, and the tag defaults to
        // "Untagged".
        GameObject go = Obj(name, prefabs, typeof(ParticleSystem), typeof(DestroyParticle));
        go.tag = tag;
        go.GetComponent<DestroyParticle>().afterseconds = 1f;
        return go;
    }

    GameObject Screen(string name, bool active, params Type[] components)
    {
        // Screen is the only path into the screens list. Panels made with Panel directly, such as
        // extraGamelife, are never reported by Show on their own.
        GameObject go = Panel(name, canvas.transform, active, components);
        screens.Add(go);
        return go;
    }

    void Make()
    {
        // The prefab root is deactivated before anything is placed under it. Nothing beneath it is
        // active in the hierarchy when the scene loads.
        prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);

        // Camera, world and the run's controller first: other scripts read PlatfromController in Awake/OnEnable.
        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraShake));
        // This tag makes Camera.main return this camera; GameConsole.Click relies on it to project
        // objects to screen points.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        var shake = cam.GetComponent<CameraShake>();
        shake.shakePosition = true;
        shake.camera3DRoatation = new Vector3(-20, 0, 0);
        shake.camera3DPosition = new Vector3(0, -1, -10);
        // The value -2.32 is the same y at which MakePrefabs places the tank prefab.
        shake.tankYpos3D = -2.32f;
        Transform world = Obj("World", null).transform;
        // These three world transforms are made here and copied into UIManager by MakeScreens, so
        // CameraShake and UIManager drive the same objects.
        shake.threeModelD = Obj("threeModelD", world).transform;
        shake.threeModelD.position = new Vector3(0, 0.5f, 0);
        shake.character = Obj("character", world).transform;
        shake.threeDPlane = Obj("threeDPlane", world).transform;

        Obj("SpinTimerManager", null, typeof(SpinTimerManager));
        GameObject game = Obj("PlatfromController", null, typeof(PlatfromController));
        var pc = game.GetComponent<PlatfromController>();
        pc.spriteParent = Obj("Sprites", world).transform;
        // Each asset is cast with `as`, so a missing asset or one of the wrong type leaves the
        // field null. The loop below needs bossData to have loaded.
        pc.levelSystemData = Resources.Load("LevelSystemData") as LevelSystemData;
        pc.ShopData = Resources.Load("ShopData") as ShopData;
        pc.bossData = Resources.Load("BossData") as BossData;
        pc.levelPatternsData = Resources.Load("LevelPatternsData") as LevelPatternsData;
        // One boss prefab is made per entry of numberOfBoss, and the entry's index is passed on as
        // its bossNumber.
        for (int i = 0; i < pc.bossData.numberOfBoss.Length; i++) pc.bossData.numberOfBoss[i].bossPrefab = BossPrefab(i);
        // MakePrefabs also fills ballPrefab, blockPrefab and tracePrefab, which the pool at the
        // end of Make reads. It must therefore run before the pool is built.
        MakePrefabs(pc);

        // The canvas is assigned before MakeScreens because every Screen call parents to
        // canvas.transform.
        canvas = Obj("Canvas", null, typeof(UIManager));
        MakeScreens(canvas.GetComponent<UIManager>(), pc, cam.GetComponent<CameraShake>());

        Obj("ShopController", null, typeof(ShopController));
        Obj("CameraMovement", null, typeof(CameraMovement));
        Obj("LocalNotificationManager", null, typeof(LocalNotificationManager));
        GameObject sound = Obj("SoundManager", null, typeof(SoundManager));
        sound.GetComponent<SoundManager>().startPitch = 1f;
        // Fill places SoundManager's empty plain references as children of the SoundManager
        // object. startPitch is set explicitly because Fill never touches non-reference fields.
        Fill(sound.GetComponent<SoundManager>());
        var tutorialManager = Obj("TutorialManager", canvas.transform, typeof(TutorialManager)).GetComponent<TutorialManager>();
        Fill(tutorialManager);
        // This line relies on Fill having created completext, which then starts hidden.
        tutorialManager.completext.gameObject.SetActive(false);
        var colours = Obj("TankColourController", world, typeof(TankColourController)).GetComponent<TankColourController>();
        colours.startBlinkAfterPercentage = 30;
        colours.blinkSpeed = 0.1f;
        // The three colours are the same triplets the tank prefab gets for _powerUPColor,
        // _speedColor and _mBallColor (red, green and blue tints).
        colours.afterBallPowerCollect = new Color(1, 0.3f, 0.3f);
        colours.afterRatePowerCollect = new Color(0.3f, 1, 0.3f);
        colours.afterMutipleBallCollect = new Color(0.3f, 0.3f, 1);
        Fill(colours);
        Fill(Obj("VoodooSauceTester", canvas.transform, typeof(VoodooSauceTester)).GetComponent<VoodooSauceTester>());

        // The tank picker: three tank pictures, clicked on the world object (OnMouseDown).
        GameObject picker = Obj("UnlockNewTank", world, typeof(UnlockNewTank), typeof(BoxCollider));
        picker.transform.position = new Vector3(0, 3.5f, 0);
        Fill(picker.GetComponent<UnlockNewTank>());

        // Backgrounds stretched to the screen.
        GameObject bg = Obj("Background", world, typeof(SpriteRenderer), typeof(SpriteResizeScript));
        bg.GetComponent<SpriteRenderer>().sprite = new Sprite("background");
        // With the camera at z -10, these z values of 5 and 6 put both backgrounds behind the
        // objects at z 0, with the tiles farthest back.
        bg.transform.position = new Vector3(0, 0, 5);
        GameObject bg2 = Obj("BackgroundTiles", world, typeof(SpriteRenderer), typeof(AutoStrectSprite));
        bg2.GetComponent<SpriteRenderer>().sprite = new Sprite("tiles");
        bg2.transform.position = new Vector3(0, 0, 6);

        // The boss's two paths (iTweenPath "1" drops it into place, "2" loops across the top).
        GameObject path1 = Obj("Path1", world, typeof(iTweenPath));
        path1.GetComponent<iTweenPath>().pathName = "1";
        // Path 1 runs from y 6.8 down to (0, 3.2), the point where path 2 starts.
        path1.GetComponent<iTweenPath>().nodes = new List<Vector3> { new Vector3(0, 6.8f, 0), new Vector3(0, 3.2f, 0) };
        GameObject path2 = Obj("Path2", world, typeof(iTweenPath));
        path2.GetComponent<iTweenPath>().pathName = "2";
        // Path 2 starts and ends at (0, 3.2) and swings to x -1.4 and x 1.4 in between, so
        // repeating it returns to its own start.
        path2.GetComponent<iTweenPath>().nodes = new List<Vector3> { new Vector3(0, 3.2f, 0), new Vector3(-1.4f, 3.2f, 0), new Vector3(1.4f, 3.2f, 0), new Vector3(0, 3.2f, 0) };

        GameObject pool = Obj("EasyObjectPool", null, typeof(EasyObjectPool));
        // Each pool entry needs its prefab field filled, which MakePrefabs did earlier. The sizes
        // are the number of instances per pool: 40 balls, 30 blocks and 10 traces.
        pool.GetComponent<EasyObjectPool>().poolInfo = new[]
        {
            new PoolInfo { poolName = "SnakeParts", prefab = ballPrefab, poolSize = 40 },
            new PoolInfo { poolName = "Block", prefab = blockPrefab, poolSize = 30 },
            new PoolInfo { poolName = "Trace", prefab = tracePrefab, poolSize = 10 },
        };
    }

    /// <summary>
    /// Set in MakePrefabs and read only when Make builds the pool.
    /// </summary>
    GameObject ballPrefab, blockPrefab, tracePrefab;

    GameObject Block(string name, Transform parent)
    {
        // The "Obstacles" tag is what GameConsole.Show counts to report blocks.
        GameObject go = Obj(name, parent, typeof(Platfrom), typeof(BoxCollider));
        go.tag = "Obstacles";
        var p = go.GetComponent<Platfrom>();
        // The three sprites share a "visual" child, while the star, the number text and the star
        // text position hang directly on the block.
        GameObject visual = Obj("visual", go.transform);
        p.mainObject = Obj("mainObject", visual.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.wallLeft = Obj("wallLeft", visual.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.wallRight = Obj("wallRight", visual.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.starSprite = Obj("starSprite", go.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.numberText = Obj("numberText", go.transform, typeof(TextMesh)).GetComponent<TextMesh>();
        p.startextPos = Obj("startextPos", go.transform).transform;
        p.startextPos.localPosition = new Vector3(0, -0.2f, -0.33f);
        // The Animator is added after creation because Obj was not asked for one.
        p.blockAnim = go.AddComponent<Animator>();
        p._destroyParticle = Obj("destroyParticle", go.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        p.sideMovespeed = 1f;
        return go;
    }

    GameObject BossPrefab(int number)
    {
        // Each boss sits under the inactive prefab root, with a 2.5 by 1.5 collider.
        GameObject go = Obj("Boss" + number, prefabs, typeof(BossManager), typeof(BoxCollider));
        go.GetComponent<BoxCollider>().size = new Vector3(2.5f, 1.5f, 1);
        var boss = go.GetComponent<BossManager>();
        boss.bossNumber = number;
        boss.timeToComletepath = 6f;
        boss.timeToComleteFirstpath = 2f;
        boss.ratioMin = 20;
        boss.ratioMax = 30;
        boss.MissileratioMin = 2;
        boss.MissileratioMax = 5;
        boss.numberText = Obj("numberText", go.transform, typeof(TextMesh)).GetComponent<TextMesh>();
        boss.spawnPos = Obj("spawnPos", go.transform).transform;
        boss.spawnPos.localPosition = new Vector3(0, -1.2f, 0);
        // The body is a one-element array and missilesColor has one colour, so every index into
        // them is 0.
        boss.mainObject = new[] { Obj("body", go.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>() };
        boss.missilesColor = new[] { Color.white };
        boss.missilePatterns = new GameObject[2];
        // Pattern i holds 2 + i blocks spaced 1.1 apart from x -1.1. Pattern 0 has blocks at -1.1
        // and 0; pattern 1 has blocks at -1.1, 0 and 1.1.
        for (int i = 0; i < 2; i++)
        {
            // Patterns go under the prefab root rather than under the boss, so they stay inactive
            // and are shared by no other boss.
            GameObject pattern = Obj("MissilePattern" + i, prefabs);
            for (int b = 0; b < 2 + i; b++)
            {
                GameObject block = Block("block" + b, pattern.transform);
                block.transform.localPosition = new Vector3(-1.1f + b * 1.1f, 0, 0);
                // Every block in a pattern is marked with bossblock, unlike the pooled block
                // prefab.
                block.GetComponent<Platfrom>().bossblock = true;
            }
            boss.missilePatterns[i] = pattern;
        }
        return go;
    }

    void MakePrefabs(PlatfromController pc)
    {
        // The tank.
        GameObject tank = Obj("Tank", prefabs, typeof(TankController), typeof(BoxCollider));
        // The "Player" tag goes on the prefab, and pc.player1 refers to this inactive prefab
        // object.
        tank.tag = "Player";
        tank.transform.position = new Vector3(0, -2.32f, 0);
        tank.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.7f, 1);
        var tc = tank.GetComponent<TankController>();
        tc.tankMoveSpeed = 5f;
        tc.shotGunSpeed = 1f;
        tc.tankINThreeD = Obj("tankINThreeD", tank.transform, typeof(Animator)).transform;
        tc.tankSprite = Obj("tankSprite", tank.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // Each label must name a Transform field of TankController, or Set throws. Each label
        // object gets a "text" TextMesh child and starts hidden.
        foreach (string label in new[] { "power", "speed", "mutipleBall" })
        {
            GameObject l = Obj(label, tank.transform, typeof(SpriteRenderer));
            Obj("text", l.transform, typeof(TextMesh));
            l.SetActive(false);
            Set(tc, label, l.transform);
        }
        // spawns and xs are parallel arrays: index i pairs a name with its x, so "sideLeft" gets x
        // -0.3 and "middlePos" gets x 0. All of them sit at y 0.5. A new name needs an x at the
        // same index.
        string[] spawns = { "ballSpawnPos1", "ballSpawnPos2", "simpleBallRight", "simpleBallLeft", "sideLeft", "sideRight", "tripleLeft", "tripleRight", "middlePos", "defaultRight", "defaultleft" };
        float[] xs = { -0.15f, 0.15f, 0.3f, -0.3f, -0.3f, 0.3f, -0.2f, 0.2f, 0f, 0.12f, -0.12f };
        for (int i = 0; i < spawns.Length; i++)
        {
            Transform s = Obj(spawns[i], tank.transform).transform;
            s.localPosition = new Vector3(xs[i], 0.5f, 0);
            Set(tc, spawns[i], s);
        }
        // sideLeft and sideRight were assigned by the loop above through Set. They are tilted 20
        // degrees either way about z.
        tc.sideLeft.localRotation = Quaternion.Euler(0, 0, 20);
        tc.sideRight.localRotation = Quaternion.Euler(0, 0, -20);
        tc._powerUPColor = new Color(1, 0.3f, 0.3f);
        tc._speedColor = new Color(0.3f, 1, 0.3f);
        tc._mBallColor = new Color(0.3f, 0.3f, 1);
        // Fill runs after the explicit wiring, so it only adds generic children for the references
        // still empty.
        Fill(tc);
        pc.player1 = tank;

        // The ball.
        ballPrefab = Obj("Ball", prefabs, typeof(SnakePart), typeof(SphereCollider));
        ballPrefab.tag = "part";
        ballPrefab.GetComponent<SphereCollider>().radius = 0.15f;
        ballPrefab.GetComponent<SphereCollider>().isTrigger = true;
        ballPrefab.GetComponent<SnakePart>().powerUpScale = 1.4f;
        ballPrefab.GetComponent<SnakePart>().typeOfBall = Balltypes.Normal;
        Obj("sprite", ballPrefab.transform, typeof(SpriteRenderer));

        blockPrefab = Block("Block", prefabs);

        // 3D trail marks and splats.
        tracePrefab = Obj("Trace", prefabs, typeof(SpriteRenderer), typeof(Traces), typeof(SphereCollider));
        tracePrefab.GetComponent<SphereCollider>().isTrigger = true;
        tracePrefab.GetComponent<SphereCollider>().radius = 0.1f;
        tracePrefab.GetComponent<Traces>().sprites = new List<Sprite> { new Sprite("trace") };
        GameObject splat = Obj("Splatter", prefabs, typeof(SpriteRenderer), typeof(Splatter), typeof(BoxCollider));
        // The splatter is tagged "GameController" and uses a trigger box.
        splat.tag = "GameController";
        splat.GetComponent<BoxCollider>().isTrigger = true;
        splat.GetComponent<Splatter>().sprites = new List<Sprite> { new Sprite("splat0"), new Sprite("splat1") };
        pc.splatterEffect = splat;

        // Effects and popups: particles and popups destroy themselves.
        pc.blockBreak = Effect("BlockBreak");
        pc.blockBreakD = Effect("BlockBreak3D");
        pc.blockhitparticle = Effect("BlockHit");
        pc.ballBreakEffect = Effect("BallBreak", "Particle");
        // Only the ball-break effect, tagged "Particle", carries BreakParticleCount.
        pc.ballBreakEffect.AddComponent<BreakParticleCount>();
        pc.playerDeathd = Effect("PlayerDeath3D");
        pc.playerDeathEffect = Effect("PlayerDeath");
        pc.lifeItemParticle = Effect("LifeItem");
        // The second argument is the tag that tells the power-ups apart: "Destroy", "SpawnItem"
        // and "MBall".
        pc.ratePowerUp = PowerUp("RatePowerUp", "Destroy");
        pc.powerPowerUp = PowerUp("PowerPowerUp", "SpawnItem");
        pc.multiBallPowerUp = PowerUp("MultiBallPowerUp", "MBall");
        pc.Perfecttext = Popup("PerfectText");
        pc.bossdead = Popup("BossDead");
    }

    /// <summary>A falling power-up that the tank collects by touch, known by its tag.</summary>
    GameObject PowerUp(string name, string tag)
    {
        GameObject go = Obj(name, prefabs, typeof(SpriteRenderer), typeof(BoxCollider));
        go.tag = tag;
        go.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
        return go;
    }

    GameObject Popup(string name)
    {
        // Popups remove themselves after 1.5 s, half a second later than effects.
        GameObject go = Obj(name, prefabs, typeof(CoinParticleManager), typeof(DestroyParticle));
        go.GetComponent<DestroyParticle>().afterseconds = 1.5f;
        var popup = go.GetComponent<CoinParticleManager>();
        popup.moveSpeed = 1f;
        popup.afterSeconds = 0.2f;
        popup.numberText = Obj("numberText", go.transform, typeof(TextMesh)).GetComponent<TextMesh>();
        // The number text starts hidden.
        popup.numberText.gameObject.SetActive(false);
        return go;
    }

    /// <summary>A list container two levels below the object that the scripts switch (scroll, viewport, content).</summary>
    static Transform Container(string name, Transform parent, bool active)
    {
        // Only the outer "…Scroll" panel takes the active flag; the returned object is two levels
        // below it. Container("tankContainer", …) builds
        // tankContainerScroll/viewport/tankContainer and returns the last one.
        GameObject scroll = Panel(name + "Scroll", parent, active);
        return Obj(name, Obj("viewport", scroll.transform).transform).transform;
    }

    void MakeScreens(UIManager ui, PlatfromController pc, CameraShake shake)
    {
        Transform c = canvas.transform;
        // UIManager gets the very transforms CameraShake holds, so both act on the same world
        // objects.
        ui.threeModelD = shake.threeModelD;
        ui.character = shake.character;
        ui.threeDPlane = shake.threeDPlane;
        ui.playerSprite = Obj("playerSprite", shake.character, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        ui.newTankproductID = "com.tank.newtank";
        // Five tutorial sprites, tutorial1 to tutorial5; the tutorial text below starts at "1/5"
        // to match.
        ui.tutorialSprite = Enumerable.Range(1, 5).Select(i => new Sprite("tutorial" + i)).ToArray();

        // Home screen.
        GameObject home = Screen("homeScreen", true);
        ui.homeScreen = home;
        // Each name must be a UIManager field, or Set throws. Make creates a Text child of the
        // home screen named like the field.
        foreach (string f in new[] { "totalCoin", "totalGemsHomescreen", "showTimer", "reachlevelText", "numberOfPowerBooster", "numberofSpeedBooster", "numberOfPointsBooster" })
            Set(ui, f, Make(typeof(Text), f, home.transform));
        foreach (string f in new[] { "shopNotification", "shopbttn", "settingButton", "boosterButton", "settingON", "settingOff", "bounceDown", "gdpr", "newTankbttn", "offVibration", "onVibration", "homeScreenPromoPos", "coinBox", "comingSoonButton", "unlockTank", "nextLevelButton" })
            Set(ui, f, Make(typeof(Transform), f, home.transform));
        ui.offsound = (GameObject)Make(typeof(GameObject), "offsound", home.transform);
        ui.onSound = (GameObject)Make(typeof(GameObject), "onSound", home.transform);
        ui.levelprogressSlider = (Slider)Make(typeof(Slider), "levelprogressSlider", home.transform);
        // settingON and shopNotification were just created by the loop above and start hidden.
        ui.settingON.gameObject.SetActive(false);
        ui.shopNotification.gameObject.SetActive(false);
        GameObject stats = Obj("HomeStats", home.transform, typeof(HomeStats));
        Fill(stats.GetComponent<HomeStats>());
        // global:: selects the global-namespace Gradient type, not UnityEngine.Gradient.
        GameObject title = Obj("title", home.transform, typeof(Text), typeof(global::Gradient));
        title.GetComponent<Text>().text = "TANK";
        GameObject tap = Obj("tapToPlay", home.transform, typeof(Text), typeof(CircleButtonColorChange));
        tap.GetComponent<Text>().text = "TAP TO PLAY";
        tap.GetComponent<CircleButtonColorChange>().colorChangeSpeed = 2f;
        tap.GetComponent<CircleButtonColorChange>().colorChangewaitduration = 1f;

        // Game play.
        GameObject play = Screen("gamePlay", false);
        ui.gamePlay = play;
        foreach (string f in new[] { "playerScoretext", "gemsToGiveGamePlay", "numberofBalls" })
            Set(ui, f, Make(typeof(Text), f, play.transform));
        foreach (string f in new[] { "gemsInGamePlay", "blinkEffect", "levelText", "bonusCheckmark", "bounsText", "newScoreImage", "pausePanel" })
            Set(ui, f, Make(typeof(Transform), f, play.transform));
        ui.newScoreImage.gameObject.SetActive(false);

        // Game over, with the continue offer inside it.
        GameObject over = Screen("gameOver", false, typeof(ExtraLifeManager));
        ui.gameOver = over;
        foreach (string f in new[] { "highScoreNumber", "highScoreText", "yourScoreNumber", "recordtext" })
            Set(ui, f, Make(typeof(Text), f, over.transform));
        ui.GameoverpromoPos = (Transform)Make(typeof(Transform), "GameoverpromoPos", over.transform);
        ui.panelGameOver = (GameObject)Make(typeof(GameObject), "panelGameOver", over.transform);
        // extraGamelife is a plain inactive panel inside gameOver, not a Screen, so Show lists its
        // texts under [gameOver] once it is active.
        ui.extraGamelife = Panel("extraGamelife", over.transform, false);
        var life = over.GetComponent<ExtraLifeManager>();
        life.lifepurchasebttn = ui.lifepurchasebttn = (Transform)Make(typeof(Transform), "lifepurchasebttn", ui.extraGamelife.transform);
        life.lifeGivebttn = ui.lifeGivebttn = (Transform)Make(typeof(Transform), "lifeGivebttn", ui.extraGamelife.transform);
        life.lifeCounttetext = (Text)Make(typeof(Text), "lifeCounttetext", ui.extraGamelife.transform);

        ui.pause = Screen("pause", false);

        // Shop (one screen for every cohort's variant).
        GameObject shop = Screen("shopScreen", false, typeof(ShopManager));
        // All three shop fields point to the same object, so any of them opens this one screen.
        ui.shopScreen = ui.shopScreenIAP = ui.shopScreenNewIAP = shop;
        var sm = shop.GetComponent<ShopManager>();
        sm.tankContainer = Container("tankContainer", shop.transform, true);
        sm.ballContainer = Container("ballContainer", shop.transform, false);
        sm.boosterScreen = Panel("boosterScreen", shop.transform, false).transform;
        // The tiles are prefabs under the inactive root, each with Image and Button next to its
        // script.
        sm.tankBox = Tile<TankBox>("TankBox");
        sm.tankSkinBox = Tile<TankSkinBox>("TankSkinBox");
        sm.ballBox = Tile<BallBox>("BallBox");
        sm.tankEmptyBox = Obj("TankEmptyBox", prefabs, typeof(Image));
        // The four transforms hidden below must have been created by this Fill call, since nothing
        // wires them explicitly before it.
        Fill(sm);
        foreach (Transform t in new[] { sm.selectedBall, sm.unSelectedBooster, sm.selectedBooster, sm.selectShop })
            t.gameObject.SetActive(false);

        // Packs (gems and points lists) and the purchase wait panel.
        GameObject iap = Screen("iapPanel", false);
        ui.iapPanel = iap.transform;
        ui.gemsCotain = Container("gemsCotain", iap.transform, false);
        ui.iapContain = Container("iapContain", iap.transform, true);
        foreach (string f in new[] { "poinstbttnslected", "gemsbttnselected", "poinstbttnUNslected", "gemsbttnUNselected" })
            Set(ui, f, Make(typeof(Transform), f, iap.transform));
        // Both pack lists use PointButton tiles.
        ui.iapGameobjectPreab = Tile<PointButton>("PackButton");
        ui.gemsGameObject = Tile<PointButton>("GemsButton");
        ui.connectingPanel = Screen("connectingPanel", false).transform;

        // Stats (upgrades) panel: StatsPanel sits two levels below the animated panel.
        GameObject staspanel = Screen("Staspanel", false);
        ui.Staspanel = staspanel.transform;
        // StatsPanel is two levels below the animated screen: Staspanel/content/StatsPanel.
        GameObject statsObj = Obj("StatsPanel", Obj("content", staspanel.transform).transform, typeof(StatsPanel));
        Fill(statsObj.GetComponent<StatsPanel>());
        foreach (string f in new[] { "stastAB", "statsOld", "statsPanelABUI", "statsPanelABUIIcon", "stastPanleALL", "moreIAP", "statsPanellevel", "statsPanel" })
            Set(ui, f, Make(typeof(Transform), f, staspanel.transform));

        // Unlock notification: NotificationPanel sits two levels below the animated panel.
        GameObject note = Screen("bossUnlockNotificationpanel", false);
        ui.bossUnlockNotificationpanel = note.transform;
        Fill(Obj("NotificationPanel", Obj("content", note.transform).transform, typeof(NotificationPanel)).GetComponent<NotificationPanel>());
        ui.equiBttn = (Transform)Make(typeof(Transform), "equiBttn", note.transform);
        ui.shopNotibttn = (Transform)Make(typeof(Transform), "shopNotibttn", note.transform);

        GameObject offline = Screen("offlineEarnigpanel", false);
        ui.offlineEarnigpanel = offline.transform;
        ui.offlineEarningText = (Text)Make(typeof(Text), "offlineEarningText", offline.transform);

        GameObject tutorial = Screen("tutorialScreen", false);
        ui.tutorialScreen = tutorial;
        ui.tutorialImage = (Image)Make(typeof(Image), "tutorialImage", tutorial.transform);
        ui.tutorialText = (Text)Make(typeof(Text), "tutorialText", tutorial.transform);
        // The text matches the first of the five tutorial sprites.
        ui.tutorialText.text = "1/5";
        ui.NextButtun = (Transform)Make(typeof(Transform), "NextButtun", tutorial.transform);
        ui.BackButtun = (Transform)Make(typeof(Transform), "BackButtun", tutorial.transform);
        // The back button starts hidden, as the tutorial opens on its first page.
        ui.BackButtun.gameObject.SetActive(false);

        ui.modeSelection = Screen("modeSelection", false);
        ui.bounsScreen = Screen("bounsScreen", false);
        ui.tutorial = Screen("tutorial", false);
        ui.ballUnlockPanel = UnlockPanel("ballUnlockPanel");
        ui.ballUnlockPanel2 = UnlockPanel("ballUnlockPanel2");
        ui.ballUnlockPanel3 = UnlockPanel("ballUnlockPanel3");
        GameObject promo = Screen("crossPromo", false);
        ui.crossPromo = promo.transform;
        Obj("promo", promo.transform);

        // The colour test panel is open at the start (nothing opens it; OnCOlorCHnageClose closes it).
        GameObject colour = Screen("colorTest", true, typeof(TestingColorPanel));
        ui.colorTest = colour;
        var tcp = colour.GetComponent<TestingColorPanel>();
        // The colour picker object is made here but starts hidden. Fill runs after, so it does not
        // make a second one for colorPickUPObject.
        tcp.colorPickUPObject = Obj("ColorPicker", colour.transform, typeof(ColorPicker));
        tcp.colorPickUPObject.SetActive(false);
        Fill(tcp);
        // pickerBg is created by the Fill call just above.
        tcp.pickerBg.gameObject.SetActive(false);

        // The older ball-skin row (BallControl tiles).
        ui._ballBox = Obj("_ballBox", c);
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = Obj("BallControl" + i, ui._ballBox.transform, typeof(BallControl));
            // The tiles are numbered 0 to 2 in creation order.
            tile.GetComponent<BallControl>().number = i;
            Fill(tile.GetComponent<BallControl>());
        }
        // UIManager is filled last, after all explicit wiring, so only references nothing else set
        // get generic children.
        Fill(ui);
        pc._playerMaterial = ui.playerSprite;
        // moreIAP was created by the stats loop above and is shared with the controller.
        pc.iapButton = ui.moreIAP.gameObject;
    }

    GameObject Tile<T>(string name) where T : Component
    {
        // Every tile is a prefab with Image and Button besides its script, and Fill then fills the
        // script's plain references.
        GameObject go = Obj(name, prefabs, typeof(T), typeof(Image), typeof(Button));
        Fill(go.GetComponent<T>());
        return go;
    }

    GameObject UnlockPanel(string name)
    {
        // Each unlock panel is a Screen, so Show reports it once it is active.
        GameObject go = Screen(name, false, typeof(BallUnlockPanel));
        Fill(go.GetComponent<BallUnlockPanel>());
        return go;
    }
}
