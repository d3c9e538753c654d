// The engine's part for the game's scenes: builds scene 0 (the menu), 2 (a level) and 3 (the
// result screen) in code, as
// the engine would load them, with the objects that each script's public fields name, wired to
// those fields and named after them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder starts with Begin and records its screens in shown and its labels in texts, which
/// Player.Show prints. Engine.Load calls the builder registered for the number it is given.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The screens, panels, models and controls of the scene now loaded, and its texts.
    /// </summary>
    public static readonly List<GameObject> shown = new List<GameObject>();
    public static readonly List<Text> texts = new List<Text>();
    /// <summary>
    /// Counts the scene builds; Player.Run compares it before and after a command to tell that a
    /// scene was loaded.
    /// </summary>
    public static int loads;

    public static void Register()
    {
        // Only 0, 2 and 3 have builders. Engine.Load looks the number up in a dictionary, so
        // loading any other number throws KeyNotFoundException.
        Engine.Register(0, Menu);
        Engine.Register(2, Level);
        Engine.Register(3, Result);
    }

    static void Begin()
    {
        loads++;
        // Cleared before each build, so the lists hold only the new scene's objects and not those
        // that Load just destroyed.
        shown.Clear();
        texts.Clear();
    }

    /// <summary>
    /// The parent is set before the position, so x and z are world coordinates, not offsets from
    /// the parent. An inactive object also hides its children.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, 0, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Screens and panels start hidden unless active is passed; Show lists each only while it is
    /// active in the hierarchy.
    /// </summary>
    static GameObject Ui(string name, bool active = false, GameObject parent = null)
    {
        var g = Make(name, parent, active);
        shown.Add(g);
        return g;
    }

    /// <summary>
    /// Uis("Tutorial", 3) gives three hidden objects named Tutorial0, Tutorial1 and Tutorial2.
    /// </summary>
    static GameObject[] Uis(string name, int count) => Enumerable.Range(0, count).Select(i => Ui(name + i)).ToArray();

    /// <summary>
    /// Labels are active themselves, so a label under a hidden panel is printed only once that
    /// panel shows.
    /// </summary>
    static Text Label(string name, GameObject parent = null)
    {
        var text = Make(name, parent).AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    static void Menu()
    {
        Begin();
        Make("AdsManager").AddComponent<AdsManager>();
        var loader = Make("Loader").AddComponent<Loader>();
        // Loader.Awake passes these two ids to AdsManager.Instance.InitAdmob on the first load of
        // the run.
        loader.BannerId = "banner";
        loader.InterstitialId = "interstitial";
        Make("Purchaser").AddComponent<Purchaser>();

        var menu = Make("Main_Menu");
        menu.AddComponent<AudioSource>();
        var m = menu.AddComponent<Main_Menu>();
        m.mobj = Make("mobj");
        m.mobj.AddComponent<AudioSource>();
        m.mbtn = Ui("mbtn");
        m.camerass = Ui("camerass");
        m.Mount_Pipe = Ui("Mount_Pipe");
        m.Truck_Ladder = Ui("Truck_Ladder");
        m.Coins = Label("Coins");
        m.TruckPanel = Ui("TruckPanel");
        // BuyInstruc sits under TruckPanel, so its text is printed only while that panel is
        // active.
        m.BuyInstruc = Label("BuyInstruc", m.TruckPanel);
        m.QuitGameScr = Ui("QuitGameScr");
        m.MainScreen = Ui("MainScreen");
        m.Levels_Selection = Ui("Levels_Selection");
        m.LoadingScreen = Ui("LoadingScreen");

        Make("ShareImage").AddComponent<ShareImage>().promos = Ui("promos");
        // The truck model and the bus start shown. busRot on the tyre turns it only while
        // PAthFollow's pauseTyre is off, which it is by default.
        Ui("truckModel", true).AddComponent<taxiRotMainmenu>().angle = Vector3.up;
        var bus = Ui("bus", true);
        bus.AddComponent<PAthFollow>();
        Make("tyre", bus).AddComponent<busRot>();
    }

    static void Level()
    {
        Begin();
        var manager = Make("manager");
        manager.AddComponent<AudioSource>();
        var mg = manager.AddComponent<manager>();
        // Range(1, 17) yields 1 to 17, so there are seventeen hidden signboards, signboard1 to
        // signboard17.
        mg.signboardss = Enumerable.Range(1, 17).Select(i => Ui("signboard" + i)).ToArray();
        mg.petrolBar = Ui("petrolBar", true).AddComponent<Slider>();
        // Full at 3, the value that Show prints as water.
        mg.petrolBar.maxValue = mg.petrolBar.value = 3;
        mg.PauseScr = Ui("PauseScr");
        mg.LoadingScr = Ui("LoadingScr");
        // Two spawn points, at x 0 and at x 50.
        mg.taxi_Points = new[] { Make("taxi_Point0").transform, Make("taxi_Point1", x: 50).transform };
        // Levels[0] is level 1's prefab, up to Levels[16] for level 17; the coins for each level
        // are 2000.
        mg.Levels = Enumerable.Range(1, 17).Select(LevelPrefab).ToArray();
        mg.Coins = Enumerable.Repeat(2000, 17).ToArray();
        mg.joyTouch = Ui("joyTouch", true);
        mg.startTimerGame = true;
        mg.LvlTime = Label("LvlTime");

        var truck = Make("fireTruck");
        mg.fireTruck = truck;
        truck.AddComponent<AudioSource>().Play();
        truck.AddComponent<Animator>();
        truck.AddComponent<RCCCarControllerV2>();
        truck.AddComponent<Rigidbody>();
        var tc = truck.AddComponent<truckController>();
        // Three hidden tutorial panels; lookText lies under Tutorial1 and moveText under
        // Tutorial2.
        tc.Tutorials = Uis("Tutorial", 3);
        tc.onlyJoySTK = Ui("onlyJoySTK", true);
        tc.lookText = Label("lookText", tc.Tutorials[1]);
        tc.moveText = Label("moveText", tc.Tutorials[2]);
        tc.carControls = Ui("carControls", true);
        tc.sirenLine = Ui("sirenLine");
        // The joystick object starts hidden, so Player's stick command finds no EasyJoystick until
        // it is shown.
        tc.enableJoy = Ui("joystick");
        tc.enableJoy.AddComponent<EasyJoystick>();
        tc.thirdPersonDummy = Ui("thirdPersonDummy", true, truck);
        // Both stand at x 3; the truck is at the origin, so that is 3 beside it.
        tc.PosOfFighter = Make("PosOfFighter", truck, x: 3).transform;
        Make("taxiseat", truck, tag: "taxiseat", x: 3);
        // The firefighter starts hidden and carries the Player tag and a collider, the pair that
        // ManPick checks when Player's rescue command sends it. Make does not list it, so it is
        // added to shown by hand.
        tc.thrdPerson = Make("thrdPerson", active: false, tag: "Player");
        shown.Add(tc.thrdPerson);
        tc.thrdPerson.AddComponent<Collider>();
        tc.thrdPerson.AddComponent<Animator>();
        tc.thrdPerson.AddComponent<thirdController>().JoyStick = tc.enableJoy;
        tc.thrdPersonCam = Ui("thrdPersonCam");
        tc.thrdPersonCam.AddComponent<AnotherCamera>().target = tc.thrdPerson.transform;
        // Pitch 15 and yaw 30 at the start, the two angles that Show prints for this camera.
        tc.thrdPersonCam.transform.eulerAngles = new Vector3(15, 30, 0);
        tc.thrdPerson_Controls = Uis("thrdPerson_Control", 3);
        tc.FirstPerson = Ui("FirstPerson");
        Make("view", tc.FirstPerson);
        tc.camera = Make("camera");
        tc.camera.AddComponent<RCCCarCamera>().playerCar = truck.transform;
        tc.camera.AddComponent<RCCCameraOrbit>();
        tc.FirstPerson_controls = Uis("FirstPerson_control", 2);
        // Slots 0-6: hoses, the pipe and their water; 7-9: the ladder, its arm and the man on it.
        tc.patricleWater = Enumerable.Range(0, 10).Select(i => Ui("patricleWater" + i, i < 7, truck)).ToArray();
        Make("pipeHead", tc.patricleWater[5]).AddComponent<SimpleSmoothMouseLook>();
        tc.patricleWater[7].AddComponent<SimpleSmoothMouseLook>();
        tc.patricleWater[8].AddComponent<SimpleSmoothMouseLook>();
        tc.lighten = new[] { Ui("light0", true, truck), Ui("light1", true, truck) };

        var arrow = Ui("arrow", true, truck).AddComponent<ArrowturnbyTurn>();
        // Sets the public fields Lvl1 to Lvl17 by reflection, each to two waypoints at z 100 and z
        // 300. If a field of that name is missing, GetField gives null and the build throws.
        for (int i = 1; i <= 17; i++)
            typeof(ArrowturnbyTurn).GetField("Lvl" + i).SetValue(arrow, new[] { Make("waypoint", z: 100).transform, Make("waypoint", z: 300).transform });
        Make("followCamera", z: -3).AddComponent<SmoothFollow>().target = truck.transform;
        var map = Make("mapCamera");
        map.AddComponent<Camera>();
        var mapCamera = map.AddComponent<mapcam>();
        // Two mapcam scripts follow the truck; only the one on the camera has iscam set.
        mapCamera.iscam = true;
        mapCamera.target = truck;
        Ui("mapArrow", true).AddComponent<mapcam>().target = truck;
    }

    /// <summary>
    /// A level: its fires burning near a parking spot, 200 ahead of the first spawn point.
    /// </summary>
    static GameObject LevelPrefab(int level)
    {
        var root = Make("Level" + level);
        var parking = Make("parking", root, z: 200);
        Make("spot", parking, tag: "passpick", z: 200).AddComponent<Collider>();
        Make("standhere", root, tag: "standhere", x: 5, z: 205);
        Make("fire", root, tag: "Fire", x: 10, z: 215).AddComponent<Fire>();
        Make("fire", root, tag: "aaag", x: -10, z: 215).AddComponent<Fire>();
        if (level == 3)
        {
            var man = Make("man", root, z: 230);
            man.AddComponent<Collider>();
            man.AddComponent<ManPick>();
        }
        // The prefab is out of the scene, so none of it is found or run until Instantiate copies
        // it.
        return Engine.ToPrefab(root);
    }

    static void Result()
    {
        Begin();
        var end = Make("EndScene").AddComponent<EndScene>();
        end.wonPanel = Ui("wonPanel");
        end.lostPanel = Ui("lostPanel");
        // The score text lies under wonPanel, so it is printed only after a win.
        end.scoreText = Label("scoreText", end.wonPanel);
    }
}
