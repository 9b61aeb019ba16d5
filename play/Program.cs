// The console start: the Unity host's part for the derby. It loads the first scene, then runs one typed command a line:
// button clicks, toggles, mouse and keys, frames, the ball's triggers and landing, and show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        // Invariant culture makes "mouse 960.5 540" parse with a dot, and show prints vectors with
        // dots, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Scenes.Game copies this into Pitch each time it builds the game scene, so it has to be
        // set before that load.
        Scenes.testMode = args.Contains("--test-mode");
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Lines run in order until input ends; no frame passes between them except through the
        // frames command.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    /// <summary>
    /// Inactive objects are skipped, and where several share a tag, such as the three stadiums, the
    /// first active one in creation order is used.
    /// </summary>
    static GameObject Tagged(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

    public static void Run(string line)
    {
        // A blank line splits to no words, so FirstOrDefault gives null and the null case does
        // nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var ball = Named("Baseball");
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // Only names registered by the loaded scene work, such as "click startGame" in the
            // menu; others fall to the error line.
            case "click" when words.Length == 2 && Scenes.buttons.TryGetValue(words[1], out var click):
                click();
                break;
            case "toggle" when words.Length == 3 && Named(words[1])?.GetComponent<Toggle>() is Toggle toggle && words[2] is "on" or "off":
                toggle.isOn = words[2] == "on";
                break;
            case "mouse" when words.Length == 3 && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y):
                Input.mousePosition = new Vector3(x, y, 0);
                break;
            // A press is seen only during the next frame, so "button 0" or "key LeftControl" needs
            // a following "frames 1" or more.
            case "button" when words.Length == 2 && words[1] is "0" or "1":
                Input.Press(int.Parse(words[1]));
                break;
            case "key" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], out var key):
                Input.Press(key);
                break;
            // At 0.02 seconds a frame, "frames 50" is one simulated second; zero or a negative
            // count runs none.
            case "frames" when words.Length == 2 && int.TryParse(words[1], out var frames):
                for (int i = 0; i < frames; i++) Engine.Frame();
                break;
            // Calls OnTriggerEnter on each script of the ball that has it, with the collider of
            // the tagged object, as in "enter Homerun".
            case "enter" when words.Length == 2 && ball != null && Tagged(words[1])?.GetComponent<Collider>() is Collider zone:
                ball.SendMessage("OnTriggerEnter", zone);
                break;
            case "land" when words.Length == 1 && ball != null && Tagged("Stadium") is GameObject stadium:
                ball.SendMessage("OnCollisionEnter", new Collision { gameObject = stadium });
                break;
            // && binds tighter than ||, so show alone lists every object and "show Baseball" lists
            // one; an unknown name is reported as unknown.
            case "show" when words.Length == 1 || words.Length == 2 && Named(words[1]) != null:
                Show(words.ElementAtOrDefault(1));
                break;
            default:
                Console.WriteLine("unknown command or name: " + line);
                break;
        }
    }

    static void Show(string name)
    {
        Console.WriteLine($"Cursor.visible {Cursor.visible}, stadium {PlayerPrefs.GetInt("stadium")}");
        foreach (var o in Engine.objects.Where(o => name == null || o.name == name))
        {
            var state = $"{o.name} {(o.activeInHierarchy ? "active" : "inactive")} at {o.transform.position} screen {Camera.main?.WorldToScreenPoint(o.transform.position)}";
            foreach (var component in o.GetComponents<Component>())
            {
                state += component switch
                {
                    Text t => $", text \"{t.text}\" enabled {t.enabled}",
                    Image i => $", image enabled {i.enabled}",
                    Toggle t => $", isOn {t.isOn}",
                    Camera c => $", camera enabled {c.enabled} fieldOfView {c.fieldOfView:F2}",
                    Rigidbody r => $", velocity {r.velocity} useGravity {r.useGravity}",
                    Volume v => string.Concat(v.profile.components.Select(e => $", {e.GetType().Name} active {e.active}")),
                    Toggles t => $", msaa {t.r.supportedRenderingFeatures.msaa}",
                    Light l => $", shadows {l.shadows}",
                    _ => ""
                };
            }
            Console.WriteLine(state);
        }
    }
}
