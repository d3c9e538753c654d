// The player's part: runs a command that the player typed, as the engine would relay a touch, a
// key or the truck's motion, and tells what the player would now see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Player
{
    /// <summary>
    /// Length in seconds of one frame. Each command that acts steps at least one such frame, and
    /// park turns its seconds into a count of these frames.
    /// </summary>
    const float Frame = 0.02f;

    /// <summary>
    /// Splits the line on spaces, dropping runs of spaces, and picks the case by the first word. An
    /// empty line has no first word and lands in default. Arguments are read by index, so a missing
    /// one throws IndexOutOfRangeException, and Number throws on text that is not a number.
    /// </summary>
    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var truck = Object.FindObjectOfType<truckController>();
        var spot = GameObject.FindGameObjectWithTag("passpick");
        // Kept from before the command, so that a scene built during it shows up below as a
        // changed count.
        int loads = Scenes.loads;
        switch (w.FirstOrDefault())
        {
            case "click":
                Click(w[1]);
                Engine.Step(Frame);
                break;
            case "wait":
                // Engine.Play rounds the seconds to whole frames: wait 1 plays 50 frames, while
                // wait 0.01 gives 0.5, which rounds to even and plays none.
                Engine.Play(Number(w[1]));
                break;
            case "key":
                // The key is held through exactly one frame and released after it.
                Input.keys.Add(w[1]);
                Engine.Step(Frame);
                Input.keys.Remove(w[1]);
                break;
            case "drag":
                // One touch, moved by the two numbers, for one frame. The empty array afterwards
                // leaves later frames with no touch.
                Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(w[1]), Number(w[2])) } };
                Engine.Step(Frame);
                Input.touches = new Touch[0];
                break;
            case "stick":
                var stick = Object.FindObjectOfType<EasyJoystick>();
                // FindObjectOfType passes over inactive objects, so there is no stick while the
                // joystick object is hidden.
                if (stick == null)
                    Console.WriteLine("the joystick is hidden");
                else
                {
                    // Unlike key and drag, the axis is not reset after the frame. The stick stays
                    // pushed until another stick command, such as stick 0 0.
                    stick.JoystickAxis = new Vector2(Number(w[1]), Number(w[2]));
                    Engine.Step(Frame);
                }
                break;
            // A when guard that fails moves on to the later labels. So drive, park, leave and
            // spray, with no truck or no parking spot, reach the shared message further down.
            case "drive" when truck != null:
                // Only x and z move, y stays, and the third number becomes the speed: drive 0 100
                // 10 puts the truck at x 0, z 100 with speed 10.
                truck.transform.position = new Vector3(Number(w[1]), truck.transform.position.y, Number(w[2]));
                // The car controller reports its speed to the route arrow too.
                truck.GetComponent<RCCCarControllerV2>().speed = ArrowturnbyTurn.ins.carspeed = Number(w[3]);
                Engine.Step(Frame);
                break;
            case "park" when truck != null && spot != null:
                truck.transform.position = spot.transform.position;
                truck.GetComponent<RCCCarControllerV2>().speed = ArrowturnbyTurn.ins.carspeed = 0;
                // The seconds become frames, park 3 giving 150. Before each frame the truck gets
                // OnTriggerStay from the spot, but only while the spot is still active, so the
                // stays end once a script hides it.
                for (int i = (int)Math.Round(Number(w[1]) / Frame); i > 0; i--)
                {
                    if (spot.activeInHierarchy)
                        truck.gameObject.SendMessage("OnTriggerStay", spot.GetComponent<Collider>());
                    Engine.Step(Frame);
                }
                break;
            case "leave" when truck != null && spot != null:
                // A single OnTriggerExit, then one frame.
                truck.gameObject.SendMessage("OnTriggerExit", spot.GetComponent<Collider>());
                Engine.Step(Frame);
                break;
            case "spray" when truck != null:
                // The water that hits is the first active object among slots 1, 3 and 6 of
                // patricleWater. FirstOrDefault gives null when none of the three is active.
                var nozzle = new[] { 1, 3, 6 }.Select(i => truck.patricleWater[i]).FirstOrDefault(g => g.activeInHierarchy);
                // Each burning fire of either tag gets one collision. Objects found by tag are
                // active ones only, so a fire already put out is not hit again.
                if (nozzle == null)
                    Console.WriteLine("no water is on");
                else
                    foreach (var fire in GameObject.FindGameObjectsWithTag("Fire").Concat(GameObject.FindGameObjectsWithTag("aaag")))
                        fire.SendMessage("OnParticleCollision", nozzle);
                // A frame passes whether or not any water was on.
                Engine.Step(Frame);
                break;
            case "rescue":
                var man = Object.FindObjectOfType<ManPick>();
                // The object tagged Player is the firefighter; ManPick reacts only to a collider
                // whose object has that tag.
                var fighter = GameObject.FindGameObjectWithTag("Player");
                if (man == null || fighter == null)
                    Console.WriteLine("no firefighter out or nobody to rescue");
                else
                    man.gameObject.SendMessage("OnTriggerEnter", fighter.GetComponent<Collider>());
                Engine.Step(Frame);
                break;
            // Runs nothing and steps no frame; the caller's Show reports the state.
            case "state":
                break;
            // Reached only when the guarded cases above fail for want of a truck or a spot.
            case "spray":
            case "drive":
            case "park":
            case "leave":
                Console.WriteLine("no truck or parking spot here");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // A scene just loaded is shown after its first frame.
        if (Scenes.loads != loads)
            Engine.Step(Frame);
    }

    /// <summary>
    /// A button press: the public method of that name on the active script of that type.
    /// </summary>
    static void Click(string button)
    {
        // A button is written Type.Method. EndScene.playAgain finds the EndScene type, the active
        // EndScene script and its playAgain. Without a dot, both parts are the same word.
        var name = button.Split('.');
        // Assembly.GetType wants the full name, so only types outside any namespace can be named,
        // and only those in the assembly that holds Utils.
        var type = typeof(Utils).Assembly.GetType(name[0]);
        var script = type == null ? null : Object.FindObjectOfType(type);
        // Only a public method with no parameters matches.
        var method = type?.GetMethod(name.Last(), Type.EmptyTypes);
        if (script == null || method == null)
            Console.WriteLine("no such button here: " + button);
        else
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static string YesNo(bool b) => b ? "yes" : "no";

    public static string Show()
    {
        var s = new StringBuilder();
        // Lists the names of shown objects that are still alive and active in the hierarchy; the g
        // check skips destroyed ones.
        s.AppendLine("scene " + Application.loadedLevel + ": " + string.Join(", ", Scenes.shown.Where(g => g && g.activeInHierarchy).Select(g => g.name)));
        foreach (var text in Scenes.texts.Where(t => t && t.gameObject.activeInHierarchy))
            s.AppendLine("  " + text.name + ": " + text.text);
        // Level details appear only where a manager script is found, which among these scenes is
        // scene 2.
        var level = Object.FindObjectOfType<manager>();
        if (level != null)
        {
            // The fires left burning are the active objects with either fire tag.
            int fires = GameObject.FindGameObjectsWithTag("Fire").Length + GameObject.FindGameObjectsWithTag("aaag").Length;
            s.AppendLine($"  water {level.petrolBar.value:0.00} (empty at 2.05), fires burning {fires}, truck at {level.fireTruck.transform.position}" +
                (Object.FindObjectOfType<ManPick>() != null ? ", a man waits" : ""));
            var orbit = Object.FindObjectOfType<AnotherCamera>();
            if (orbit != null)
                s.AppendLine($"  the firefighter's camera: pitch {orbit.transform.eulerAngles.x:0}, yaw {orbit.transform.eulerAngles.y:0}");
        }
        var d = Utils.ins;
        s.AppendLine($"  save: coins {d.totalCoins}, levels unlocked {d.Total_Lvl_Unlocked}, level {d.Current_Lvl}, " +
            $"truck {YesNo(d.isTruckUnlocked)}, pipe {YesNo(d.isMountedUnlocked)}, ladder {YesNo(d.isLAdderUnlocked)}, ads removed {YesNo(d.isRemAds)}");
        if (Application.openedURL != null)
            s.AppendLine("  opened " + Application.openedURL);
        // The ad state comes from the AdMob singleton: whether it started, how many interstitials
        // it showed, and its banner text or none.
        var ads = admob.Admob.Instance();
        s.AppendLine($"  ads: {(ads.started ? "started" : "not started")}, interstitials shown {ads.shown}, banner {ads.banner ?? "none"}");
        return s.ToString();
    }
}
