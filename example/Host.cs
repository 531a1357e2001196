// The start: does the engine's part for the game's scripts. It registers the scenes, builds the
// objects that the game's Unity scenes hold, runs the frames and passes the player's commands on.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs commands from standard input until it ends or Application.Quit fires quitting; a
    /// failing command prints its message and the loop goes on.
    /// </summary>
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>Registers the scenes and loads scene 0, as the engine does on launch.</summary>
    public static void Start()
    {
        // Scenes 1 and 2 share one builder, so DayTime makes the GamePlay objects under its own
        // name.
        SceneManager.Register(0, "Menu", BuildMenu);
        SceneManager.Register(1, "GamePlay", BuildGamePlay);
        SceneManager.Register(2, "DayTime", BuildGamePlay);
        // LoadScene only marks the scene pending; the frame below builds it at its end, so
        // OnEnable has run but no script's Start runs until the first wait.
        SceneManager.LoadScene(0);
        PlayerLoop.Frame();
    }

    /// <summary>One command: click OBJECT METHOD [ARG], wait SECONDS, move OBJECT X Y Z or show.</summary>
    public static void Run(string line)
    {
        // A blank line gives no words, so the null case ignores it; a command missing its words
        // throws from the indexer and Main prints the error.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click": Click(Find(words[1]), words[2], words.ElementAtOrDefault(3)); break;
            // Sixty frames per host second, rounded: wait 0.5 runs 30 frames. Each frame adds
            // timeScale/60 to Time.time, so with timeScale 0 Update still runs but scaled time
            // stands still.
            case "wait": for (int i = 0; i < Math.Round(Number(words[1]) * 60); i++) PlayerLoop.Frame(); break;
            case "move": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
            case "show": Show(); break;
            case null: break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    /// <summary>
    /// Only objects active in the hierarchy are found, so hidden panels can be neither clicked nor
    /// moved; with duplicate names the first made wins.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>What a Button's OnClick does: the public method so named on a script of the object.</summary>
    static void Click(GameObject target, string method, string arg)
    {
        // The first script, in the order added, with a public method of that name is used; an
        // overloaded name makes GetMethod throw.
        var (script, call) = target.GetComponents<MonoBehaviour>().Select(s => (s, s.GetType().GetMethod(method)))
            .FirstOrDefault(p => p.Item2 != null);
        if (call == null) throw new ArgumentException(target.name + " has no method " + method);
        var type = call.GetParameters().FirstOrDefault()?.ParameterType;
        // Only the first parameter counts: a GameObject gets the active object named ARG, a
        // component gets that component on it (null if absent), and anything else is converted
        // from the text, e.g. "3" to 3 for an int.
        object value = type == null ? null
            : type == typeof(GameObject) ? Find(arg)
            : typeof(Component).IsAssignableFrom(type) ? Find(arg).GetComponent(type)
            : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        // DoNotWrapExceptions lets a script's own exception reach Main with its own message.
        call.Invoke(script, BindingFlags.DoNotWrapExceptions, null, type == null ? null : new[] { value }, null);
    }

    static void Show()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, "");
    }

    static void Show(Transform node, string path)
    {
        // An object switched off itself is skipped with its whole subtree.
        if (!node.gameObject.activeSelf) return;
        path += node.name;
        var text = node.GetComponent<Text>();
        var slider = node.GetComponent<Slider>();
        // A missing Button or Image gives null, not false, so only a present but disabled one
        // marks the line (off).
        bool off = node.GetComponent<Button>()?.enabled == false || node.GetComponent<Image>()?.enabled == false;
        Console.WriteLine(path + (text == null ? "" : " \"" + text.text + "\"")
            + (slider == null ? "" : " " + slider.value + "/" + slider.maxValue) + (off ? " (off)" : ""));
        for (int i = 0; i < node.childCount; i++) Show(node.GetChild(i), path + "/");
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var made = new GameObject(name, components);
        made.transform.SetParent(parent);
        return made;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (var o in objects) o.SetActive(false);
    }

    /// <summary>Makes a child, named after the field, for each GameObject or component field left unset.</summary>
    static T Fill<T>(T script) where T : Component
    {
        // Reads the public instance fields of T, the compile-time type; only fields still null get
        // a new child, so links set before the call are kept, and fields of other types are
        // ignored.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, Make(field.Name, script.transform));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(script, Make(field.Name, script.transform, field.FieldType).GetComponent(field.FieldType));
        return script;
    }

    static void BuildMenu()
    {
        var canvas = Make("Canvas", null).transform;
        var black = Make("BlackScreen", canvas, typeof(RectTransform), typeof(Image));
        var main = Make("MainPanel", canvas);
        var vehicles = Make("VehiclePanel", canvas);
        var levels = Make("LevelPanel", canvas);
        var settings = Make("SettingPanel", canvas);
        var exit = Make("ExitPanel", canvas);
        // These panels start hidden; building runs OnEnable only down active branches, so their
        // scripts get it when SetActive(true) shows them.
        Hide(vehicles, levels, settings, exit);

        var util = Make("MainUtill", null, typeof(AudioSource)).AddComponent<MainUtill>();
        (util.AS, util.BlackScreen, util.Setting, util.Exit) = (util.GetComponent<AudioSource>(), black, settings, exit);
        util.ACC = new[] { new AudioClip("click"), new AudioClip("buy") };

        var mainPanel = main.AddComponent<PanalController>();
        (mainPanel.Current, mainPanel.Next, mainPanel.BlackScreen) = (main, vehicles, black);
        Fill(mainPanel);
        var exitPanel = exit.AddComponent<PanalController>();
        (exitPanel.Current, exitPanel.Back, exitPanel.BlackScreen) = (exit, main, black);
        Fill(exitPanel);
        Fill(settings.AddComponent<setting>());

        var shop = vehicles.AddComponent<VehicalSelection>();
        (shop.Current, shop.Next, shop.Back, shop.BlackScreen) = (vehicles, levels, main, black);
        shop.VehicalPrices = new[] { 0, 1000, 1500, 2000, 2500, 3000 };
        shop.Busues = Enumerable.Range(1, 6).Select(n => Make("Vehicle" + n, vehicles.transform)).ToArray();
        Fill(shop).priceTxt.text = "0";
        // Hides Vehicle2 to Vehicle6, leaving Vehicle1, whose price 0 the text shows, and hides
        // three children that Fill made.
        Hide(shop.Busues.Skip(1).Append(shop.insufficent).Append(shop.Lock).Append(shop.UnlockBtn).ToArray());

        var picker = levels.AddComponent<LevelSelection>();
        (picker.Current, picker.Back, picker.BlackScreen) = (levels, vehicles, black);
        (picker.Panel1, picker.Panel2) = (Make("Panel1", levels.transform), Make("Panel2", levels.transform));
        // Twenty buttons: 0 to 9 under Panel1 and 10 to 19 under Panel2, each with a Number text
        // and a Lock child.
        picker.Buttons = Enumerable.Range(0, 20).Select(i =>
        {
            var button = Make("Mission" + i, (i < 10 ? picker.Panel1 : picker.Panel2).transform, typeof(Button));
            Make("Number", button.transform, typeof(Text)).GetComponent<Text>().text = i.ToString();
            Make("Lock", button.transform);
            return button;
        }).ToArray();
        Fill(picker);
        Hide(picker.Panel2, picker.loading);
    }

    static void BuildGamePlay()
    {
        // Templates under this hidden root are neither found nor updated; their own flags stay on,
        // so a clone, made as a root, is live at once.
        var prefabs = Make("Prefabs", null);
        Hide(prefabs);
        var game = Make("GamePlayController", null).AddComponent<GamePlayController>();
        game.ScoreSlider = Make("ScoreSlider", game.transform, typeof(Slider)).GetComponent<Slider>();
        game.ScoreSlider.maxValue = 1000;
        game.buttons = Make("buttons", game.transform);
        foreach (var name in new[] { "punchbtn", "whipbtn", "summonbtn", "slambtn", "jumpBtn", "rollBtn", "crouchBtn", "defenceBtn", "sprintBtn" })
            typeof(GamePlayController).GetField(name).SetValue(game, Make(name, game.buttons.transform));
        game.joystickbg = Make("joystickbg", game.transform, typeof(Image));
        game.joystickHandel = Make("joystickHandel", game.transform, typeof(Image));
        game.Instructions = Enumerable.Range(0, 3).Select(i => Make("Instruction" + i, game.transform)).ToArray();
        for (int i = 0; i < 4; i++) Make("Step" + i, game.Instructions[1].transform);
        game.EnemySpawner1 = Enemies("EnemySpawner1", 12);
        game.Mission2 = Enemies("Mission2", 8);
        game.Mission1 = Make("Mission1", null);
        // A trigger of radius 3 at z 10; with the hero's 0.5 they touch once the hero is under 3.5
        // away, e.g. move Hero 0 0 7, but only after Mission1 is shown again.
        var target = Make("Target", game.Mission1.transform, typeof(SphereCollider));
        (target.tag, target.transform.position) = ("MC", new Vector3(0, 0, 10));
        (target.GetComponent<SphereCollider>().radius, target.GetComponent<SphereCollider>().isTrigger) = (3, true);

        var police = Make("PoliceCar", null).AddComponent<PoliceCarController>();
        police.PolicePrefabs = Make("PoliceOfficer", prefabs.transform);
        // Fill makes p1 and p2; positions here are world values, not offsets from the parent.
        Fill(police);
        (police.p1.transform.position, police.p2.transform.position) = (new Vector3(3, 0, 3), new Vector3(4, 0, 3));
        game.PoliceCar = police.gameObject;
        Fill(game).SliderMaxValue.text = "1000";
        Hide(game.Mission1, game.Mission2, game.PoliceCar, game.completepanel, game.failedpanel, game.pausepanel,
            game.loading, game.Hand, game.joyStickhand, game.Instructions[0], game.Instructions[1], game.Instructions[2]);

        var hero = Make("Hero", null, typeof(Animator), typeof(vThirdPersonController), typeof(SphereCollider));
        // Being a trigger lets Physics.Simulate report its overlaps with the enemies, whose
        // spheres are not triggers.
        hero.GetComponent<SphereCollider>().isTrigger = true;
        var melee = hero.AddComponent<CharacterControllerMalee>();
        melee.GameManager = game;
        // The sensor stays at the origin when the hero moves, as children keep their own
        // positions; with radius 10, Killinradius reaches Enemy0 (about 5.2 away) and Enemy1 (8.1)
        // but not Enemy2 (11.1).
        melee.TargetSphere = Make("Sensor", hero.transform, typeof(v_AISphereSensor)).GetComponent<v_AISphereSensor>();
        (melee.PowerEffect, melee.Decal) = (Make("PowerEffect", prefabs.transform), Make("Decal", prefabs.transform));
        melee.CompanionPrefab = Make("Companion", prefabs.transform);
        Fill(melee);
        Hide(melee.leftHand, melee.rightHand);
        melee.TargetPosition.transform.position = new Vector3(0, 0, 1.5f);
        (melee.Companion1.transform.position, melee.Companion2.transform.position) = (new Vector3(-1.5f, 0, 0), new Vector3(1.5f, 0, 0));

        var camera = Make("TPS", null, typeof(Camera)).GetComponent<Camera>();
        // The default rotation looks along +z down the enemies' line at height 1.5, so a forward
        // ray hits Enemy0 first, 8.5 away: 9 to its center less radius 0.5.
        camera.transform.position = new Vector3(0, 1.5f, -4);
        camera.gameObject.AddComponent<RayViewer>().Tps = camera;
        var gun = Make("Gun", hero.transform, typeof(LineRenderer)).AddComponent<ShootRaycast>();
        (gun.TPS, gun.laserLine) = (camera, gun.GetComponent<LineRenderer>());
        Fill(gun).rayEnd.position = new Vector3(0, 1.5f, 10);

        var spawner = Make("PedestrianSpawner", null).AddComponent<Spawner>();
        spawner.SpawnPrefabs = Make("Pedestrian", prefabs.transform, typeof(destroyPedestrian));
        (spawner.transform.position, spawner.transform.rotation) = (new Vector3(5, 0, 5), Quaternion.Euler(0, 90, 0));
    }

    /// <summary>Kinematic enemies in line in front of the camera, each dying into score and soul.</summary>
    static GameObject Enemies(string name, int count)
    {
        var group = Make(name, null);
        for (int i = 0; i < count; i++)
        {
            // Enemies stand 3 apart along z from 5; the kinematic body keeps AddForce and Simulate
            // from moving them.
            var enemy = Make("Enemy" + i, group.transform, typeof(SphereCollider), typeof(Rigidbody), typeof(vCharacter), typeof(NavMeshAgent));
            (enemy.tag, enemy.transform.position) = ("Enemy", new Vector3(0, 1.5f, 5 + 3 * i));
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            var hit = Fill(enemy.AddComponent<AIHit>());
            Hide(hit.Soul, hit.Score);
            // onDead fires once, when health first reaches 0 or below, calling OnShowScore and
            // then ReleaseSoul.
            enemy.GetComponent<vCharacter>().onDead.AddListener(hit.OnShowScore);
            enemy.GetComponent<vCharacter>().onDead.AddListener(hit.ReleaseSoul);
        }
        return group;
    }
}
