// The host's scene: what the Unity editor would hold, built in code. Art is blank placeholders (named
// sprites, clips and materials); prefabs are objects kept under an inactive holder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>
    /// Ring radius: brick and obstacle colliders and the fire position all sit this high above the
    /// ring's axis, the direction Angle reads as 0°.
    /// </summary>
    const float RingRadius = 3f;

    public GameObject sceneStart;
    public GameObject canvas;
    /// <summary>
    /// Inactive holder for every template, so components placed under it stay dormant.
    /// </summary>
    Transform prefabs;

    static List<List<string>> Table(string file)
    {
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", file))
            .Where(l => l.Trim().Length > 0)
            .Select(l => l.Split(';').Select(c => c.Trim()).ToList())
            .ToList();
    }

    /// <summary>Parented before its components are added, so nothing wakes outside its place.</summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        // RectTransform has to be given to the constructor, so the object starts with it in place
        // of a plain Transform; every other type is added after parenting.
        var go = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
        if (parent != null)
        {
            // False keeps the local position, rotation and scale as they are rather than
            // preserving the world ones.
            go.transform.SetParent(parent, false);
        }
        foreach (Type t in types.Where(t => t != typeof(RectTransform)))
        {
            go.AddComponent(t);
        }
        return go;
    }

    static GameObject Root(string name)
    {
        GameObject go = Obj(name, null);
        // Roots start inactive so their components wait until Create has wired everything and
        // switches them on.
        go.SetActive(false);
        return go;
    }

    static T Named<T>(string name) where T : UnityEngine.Object, new()
    {
        // Named placeholder art: only the name is set.
        return new T { name = name };
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent, typeof(RectTransform)).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, Transform parent, string sprite = null)
    {
        Image i = Obj(name, parent, typeof(RectTransform)).AddComponent<Image>();
        // A null sprite leaves the image blank, and Print lists only images that have a sprite.
        i.sprite = sprite == null ? null : Named<Sprite>(sprite);
        return i;
    }

    static GameObject Btn(string name, Transform parent, UnityAction handler)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform));
        // Clicking the button, or Click in the host, invokes onClick and so the handler.
        go.AddComponent<Button>().onClick.AddPersistentListener(handler);
        return go;
    }

    static MeshRenderer Mesh(string name, Transform parent, Material material)
    {
        MeshRenderer r = Obj(name, parent).AddComponent<MeshRenderer>();
        r.material = material;
        return r;
    }

    static T Prefab<T>(Transform holder, string name) where T : Component
    {
        return Obj(name, holder).AddComponent<T>();
    }

    static GameObject Particles(Transform holder, string name, float seconds)
    {
        GameObject go = Obj(name, holder);
        // The effect object dies after the given seconds; its Particles child carries the particle
        // system and its renderer.
        go.AddComponent<DieTimer>().SecondsToDie = seconds;
        GameObject p = Obj("Particles", go.transform);
        p.AddComponent<ParticleSystem>();
        p.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>Builds the whole scene, inactive prefabs and the data tables; nothing runs yet.</summary>
    public static GameScene Build(int seed)
    {
        Engine.Reset();
        // Seeded after Engine.Reset and before Create, so random draws made while building the
        // scene come from this seed as well.
        UnityEngine.Random.InitState(seed);
        var scene = new GameScene();
        scene.Create();
        return scene;
    }

    void Create()
    {
        // Made first, since every template below is parented under it.
        prefabs = Root("Prefabs").transform;
        var mt01 = Named<Material>("PE_01");
        var mt02 = Named<Material>("PE_02");
        var obstacleMT = Named<Material>("Obstacle");

        // configs, as the editor's import fills them
        var skinConfig = ScriptableObject.CreateInstance<SkinConfig>();
        skinConfig.resetData(Table("skins.txt"));
        var stageConfig = ScriptableObject.CreateInstance<RoadSpliceConfig>();
        List<List<string>> stages = Table("stages.txt");
        stageConfig.resetData(stages);
        var elementConfig = ScriptableObject.CreateInstance<PillarElementConfig>();
        elementConfig.resetData(Table("pillar_elements.txt"));
        var obstacleTypeConfig = ScriptableObject.CreateInstance<PillarElementTypeConfig>();
        List<List<string>> obstacleTypes = Table("obstacle_types.txt");
        obstacleTypeConfig.resetData(obstacleTypes);
        // Keyed by obstacle id; a duplicate id in obstacles.txt makes ToDictionary throw.
        var obstacleRows = Table("obstacles.txt").Select(ObstacleInfo.Parse).ToDictionary(o => o.obstacleId);

        // prefabs
        GameObject brickBreak = Particles(prefabs, "BrickBreak", 1f);
        GameObject obstacleHit = Particles(prefabs, "ObstacleHit", 1f);
        GameObject fireworks = Particles(prefabs, "Fireworks", 2f);
        // Index 0 is the light brick and 1 the deep one, both sharing the BrickBreak effect;
        // RoadPrefab alternates them round the ring.
        var bricks = new[] { Brick("Brick_Light", mt01, brickBreak), Brick("Brick_Deep", mt02, brickBreak) };

        var obstacleList = ScriptableObject.CreateInstance<PillarElementListConfig>();
        // One obstacle template per obstacle_types row, added to obstacleList in file order.
        foreach (PillarElementTypeInfo type in obstacleTypes.Select(PillarElementTypeInfo.Parse))
        {
            obstacleTrigger ob = Prefab<obstacleTrigger>(prefabs, type.obName);
            ob.particleGo = obstacleHit;
            SphereCollider c = ob.gameObject.AddComponent<SphereCollider>();
            c.isTrigger = true;
            // Centered at the ring's top, 1.5 behind the ring plane; types whose name ends in Long
            // get the larger 0.7 radius.
            c.center = new Vector3(0, RingRadius, -1.5f);
            c.radius = type.obName.EndsWith("Long") ? 0.7f : 0.5f;
            Mesh("Mesh", ob.transform, obstacleMT);
            obstacleList.list.Add(ob.gameObject);
        }

        var carModes = ScriptableObject.CreateInstance<PillarElementListConfig>();
        var skinImages = ScriptableObject.CreateInstance<SkinImageConfig>();
        var shells = new List<GameObject>();
        // Skin ids run from 1 to GetSkinNum, so skin i's car model, image and shell all sit at
        // index i - 1 of their lists.
        for (int i = 1; i <= skinConfig.GetSkinNum(); i++)
        {
            SkinItemInfo skin = skinConfig.GetSkinInfo(i);
            carModes.list.Add(CarModel(prefabs, skin.modeName));
            skinImages.listSkinImage.Add(Named<Sprite>(skin.itemName));
            shells.Add(Shell("Shell_" + i));
        }

        var roadList = ScriptableObject.CreateInstance<roadListConfig>();
        // One road prefab per stage row, in file order.
        foreach (List<string> row in stages)
        {
            SpliceInfo stage = stageConfig.GetStageInfo(int.Parse(row[0]));
            var infos = new List<RoadItemInfo>();
            for (int i = 0; i < stage.listElementTypeid.Count; i++)
            {
                // Segment i pairs the i-th element id with the i-th obstacle id, so the obstacle
                // list must be at least as long; an id missing from obstacles.txt throws on the
                // lookup.
                infos.Add(new RoadItemInfo(elementConfig.GetElementInfo(stage.listElementTypeid[i]), obstacleRows[stage.listObstacleTypeid[i]])
                {
                    roadType = stage.roadType,
                    index = i,
                });
            }
            roadList.listRoadPrefab.Add(RoadPrefab(stage.stageName, bricks, infos));
        }

        // scene roots
        GameObject launchGo = Root("Launch");
        Launch launch = launchGo.AddComponent<Launch>();
        launch._obstacleTypeConfig = obstacleTypeConfig;
        launch._obstacleTypeListConfig = obstacleList;
        launch._skinConfig = skinConfig;
        launch._carModeListConfig = carModes;
        launch._skinImageConfig = skinImages;
        GameObject adGo = Root("AdControl");
        adGo.AddComponent<AdControl>();
        GameObject webGo = Root("WebManager");
        webGo.AddComponent<WebManager>();
        GameObject cameraGo = Root("Main Camera");
        Skybox skybox = cameraGo.AddComponent<Skybox>();
        cameraGo.AddComponent<AudioListener>();

        // Left inactive here; GameScene.Start runs frames until it becomes active.
        sceneStart = Root("SceneStart");
        launch.sceneStart = sceneStart;
        Transform root = sceneStart.transform;

        // AudioSource is passed to Obj so it is on the object before SoundSys is added.
        SoundSys sound = Obj("SoundSys", root, typeof(AudioSource)).AddComponent<SoundSys>();
        sound.dieClip = Named<AudioClip>("die");
        sound.openBoxClip = Named<AudioClip>("openBox");
        for (int i = 1; i <= 8; i++)
        {
            sound.tones.Add(Named<AudioClip>("tone_" + i));
        }

        EnvironmentSetting env = Obj("Environment", root).AddComponent<EnvironmentSetting>();
        env.skyBox = skybox;
        env.pillarElementMT_01 = mt01;
        env.pillarElementMT_02 = mt02;
        env.ObstacleMT = obstacleMT;
        // Two sets, Day then Night, each made from a light and a deep color.
        env.listEnvSet.Add(EnvSet("Day", new Color(0.9f, 0.3f, 0.2f), new Color(0.2f, 0.2f, 0.8f)));
        env.listEnvSet.Add(EnvSet("Night", new Color(0.2f, 0.8f, 0.9f), new Color(0.9f, 0.9f, 0.1f)));

        RoadMgr roadMgr = Obj("RoadMgr", root).AddComponent<RoadMgr>();
        roadMgr.roadListConfig = roadList;
        roadMgr.stageConfig = stageConfig;
        roadMgr.particleGo = fireworks;

        Transform startPos = Obj("StartPos", root).transform;
        startPos.localPosition = new Vector3(0, 0, 9);
        GameObject player = Obj("Player", root);
        SkinSys skinSys = player.AddComponent<SkinSys>();
        RPlayer rPlayer = player.AddComponent<RPlayer>();
        rPlayer.startTrans = startPos;
        rPlayer.firePos = Obj("FirePos", player.transform).transform;
        // 0.9 ahead of the car: at 0.8 a frame, shells pass each ring plane between two frames
        rPlayer.firePos.localPosition = new Vector3(0, RingRadius, 0.9f);
        rPlayer.ShellPrefab = shells.ToArray();
        rPlayer.InitialSpeed = 40;
        rPlayer.MoveSpeed = 20;
        skinSys.carModePos = Obj("CarPos", player.transform).transform;
        skinSys.carMode = Obj("Car", skinSys.carModePos);
        skinSys.carMode.AddComponent<Animation>();
        // The same Car object serves as the skin system's model and as the player's body.
        rPlayer.CarBody = skinSys.carMode;

        BuildUI(root);
        // A second main window, built under the inactive holder and registered as "MainWindow", is
        // what AbstractUIWindow.GetPrefab loads and NewUIWindow.Create copies.
        Resources.Register("MainWindow", MainWindowUI(prefabs).gameObject);

        // Switched on last, in this order, once the scene, templates and UI are all wired.
        launchGo.SetActive(true);
        adGo.SetActive(true);
        webGo.SetActive(true);
        cameraGo.SetActive(true);
    }

    static EnvSet EnvSet(string name, Color light, Color deep)
    {
        // The obstacle color is the light color halved: Day's (0.9, 0.3, 0.2) gives (0.45, 0.15,
        // 0.1).
        var set = new EnvSet
        {
            skyMaterial = Named<Material>("Sky_" + name),
            obstacleColor = new Color(light.r * 0.5f, light.g * 0.5f, light.b * 0.5f),
            passAwardMT = Named<Material>("Award_" + name),
            pillarMT = Named<Material>("Pillar_" + name),
            peColors = new List<PillarElementColor>(),
        };
        // Two brick color entries; the second swaps the light and deep colors while the emission
        // colors stay the same.
        for (int i = 0; i < 2; i++)
        {
            set.peColors.Add(new PillarElementColor
            {
                lightColor = i == 0 ? light : deep,
                deepColor = i == 0 ? deep : light,
                lightEmissionColor = light,
                deepEmissionColor = deep,
                lightmetallic = 0.2f,
                deepsmoothness = 0.5f,
            });
        }
        return set;
    }

    GameObject Brick(string name, Material material, GameObject breakParticles)
    {
        PlilarElementTrigger brick = Prefab<PlilarElementTrigger>(prefabs, name);
        brick.particleGo = breakParticles;
        SphereCollider c = brick.gameObject.AddComponent<SphereCollider>();
        c.isTrigger = true;
        // Same height as the fire position, so a shell fired along the top meets a brick sitting
        // at 0°.
        c.center = new Vector3(0, RingRadius, 0);
        c.radius = 0.15f;
        Mesh("Mesh", brick.transform, material);
        brick.coinPrefab = Mesh("Coin", brick.transform, null).gameObject;
        // The coin template stays inactive under the brick.
        brick.coinPrefab.SetActive(false);
        return brick.gameObject;
    }

    GameObject CarModel(Transform holder, string name)
    {
        GameObject car = Obj(name, holder);
        car.AddComponent<Animation>();
        car.AddComponent<MeshRenderer>();
        car.AddComponent<RenderVis>();
        return car;
    }

    GameObject Shell(string name)
    {
        GameObject shell = Obj(name, prefabs, typeof(Rigidbody), typeof(SphereCollider), typeof(ShellControl));
        shell.layer = Layer.Shell;
        shell.GetComponent<SphereCollider>().radius = 0.1f;
        // Each shell removes itself after half a second.
        shell.AddComponent<DieTimer>().SecondsToDie = 0.5f;
        Mesh("Mesh", shell.transform, null).gameObject.layer = Layer.Shell;
        return shell;
    }

    /// <summary>
    /// A stage's road, as the editor bakes it: RoadClip with its pillar and a RoadItem template,
    /// cloned once per segment by GenerateRoadClip.
    /// </summary>
    GameObject RoadPrefab(string stageName, GameObject[] bricks, List<RoadItemInfo> infos)
    {
        RoadClip clip = Prefab<RoadClip>(prefabs, stageName);
        Mesh("zhuzi", clip.transform, null);
        clip.roadItemGround = Obj("Ground", clip.transform).transform;
        RoadItem item = Obj("RoadItem", clip.transform).AddComponent<RoadItem>();
        item.pillarElementSpawner = Obj("Ring", item.transform).AddComponent<PillarElementSpawner>();
        // 36 slots alternating by index: even slots get the light brick, odd slots the deep one.
        item.pillarElementSpawner.element = Enumerable.Range(0, 36).Select(i => bricks[i % 2]).ToArray();
        item.obstacleSpawner = Obj("Obstacles", item.transform).AddComponent<ObstacleSpawner>();
        Obj("zayp", item.obstacleSpawner.transform);
        item.movePos = Obj("MovePos", item.transform).transform;
        // The stop point sits at local z -6 of the segment.
        item.movePos.localPosition = new Vector3(0, 0, -6);
        clip.roadItemPrefab = item.gameObject;
        clip.GenerateRoadClip(infos);
        return clip.gameObject;
    }
}
