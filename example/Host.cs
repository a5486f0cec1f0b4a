// The console host: it does Unity's part. It builds each scene in code (standing in for the Unity scene
// files), runs the frames, hands the mouse to the objects and reads the player's commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static state carries over between commands: hovered survives scene loads, while Common replaces
/// fade and cameraAudio in each build so that later builders can wire them in.
/// </summary>
public static class Host
{
    /// <summary>
    /// One simulated frame lasts 0.02 s, so a command's seconds are divided by this to get a frame
    /// count.
    /// </summary>
    const float FrameTime = 0.02f;
    static GameObject hovered;
    static Fade fade;
    static AudioSource cameraAudio;

    public static void Main()
    {
        Start();
        string line;
        // One command is read per line until Application.Quit sets the flag or ReadLine gives null
        // at the end of input.
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// The scene table is registered, then scene 0 is loaded. Tests call this before each case to
    /// start over at Portada.
    /// </summary>
    public static void Start()
    {
        SceneManager.scenes = [("Portada", Portada), ("Shop", Shop), ("WorkShop", WorkShop)];
        for (int i = 1; i <= 5; i++)
        {
            int n = i;
            // Each level is inserted after the one before it, giving Portada, Shop, WorkShop,
            // Nivel01 to 05, SpeedUp01 to 05, Pendulo, Credits. For i = 2, index 4 falls between
            // Nivel01 and SpeedUp01. The copy n stops every lambda from sharing the loop variable.
            SceneManager.scenes.Insert(2 + n, ("Nivel0" + n, () => Nivel(n)));
            SceneManager.scenes.Add(("SpeedUp0" + n, () => Cutscene(n)));
        }
        SceneManager.scenes.AddRange([("Pendulo", Pendulo), ("Credits", Credits)]);
        hovered = null;
        Player.Load(0);
    }

    public static void Command(string line)
    {
        // w[1] names both a GameObject and a scene. Each lookup gives null or -1 when nothing
        // matches, and Find also skips inactive objects.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var g = w.Length > 1 ? GameObject.Find(w[1]) : null;
        int scene = w.Length > 1 ? SceneManager.scenes.FindIndex(s => s.name == w[1]) : -1;
        switch (w.Length > 0 ? w[0] : "")
        {
            case "wait" or "hold":
                // hold keeps the mouse down through every frame. Frame copies it into mouseBefore,
                // so GetKeyDown is true only in the first frame.
                Input.mouse = w[0] == "hold";
                // The quotient is rounded rather than truncated because the float result may fall
                // just under a whole number. For example, wait 0.46 gives 23 frames.
                for (int n = (int)MathF.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); n > 0; n--)
                {
                    Player.Frame(FrameTime);
                }
                Input.mouse = false;
                break;
            case "look":
                Look(null, "");
                break;
            case "load" when scene >= 0:
                Player.Load(scene);
                break;
            case "click" when g != null:
                // Enter and exit are sent only when the target changes, so clicking the same
                // object twice sends one OnMouseEnter.
                if (hovered != g)
                {
                    // The old object may be null, inactive, or from an unloaded scene (Load clears
                    // GameObject.all). In those cases it gets no OnMouseExit.
                    if (GameObject.all.Contains(hovered) && hovered.activeInHierarchy)
                    {
                        hovered.SendMessage("OnMouseExit");
                    }
                    hovered = g;
                    Send(g, "OnMouseEnter");
                }
                // The mouse is down during the OnMouseDown frame, so Updates see GetKeyDown there,
                // and GetKeyUp in the OnMouseUp frame. A click on a new object therefore advances
                // three frames (0.06 s).
                Input.mouse = true;
                Send(g, "OnMouseDown");
                Input.mouse = false;
                Send(g, "OnMouseUp");
                break;
            case "button" when g != null:
                // The fourth word, if present, is passed as a string argument, as in button
                // Portada SelectLanguage EN.
                Send(g, w[2], w.Length > 3 ? w[3] : null);
                break;
            // Reached only when a guarded case above found no target.
            case "click" or "button" or "load":
                Console.WriteLine("no " + w[1] + " here");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Each message is followed by one frame, so deferred scene loads and Update reactions happen
    /// before the next command.
    /// </summary>
    static void Send(GameObject g, string method, object value = null)
    {
        g.SendMessage(method, value);
        Player.Frame(FrameTime);
    }

    /// <summary>
    /// Prints the tree below parent, indenting two spaces per level. Children of an object that is
    /// not activeSelf are never visited.
    /// </summary>
    static void Look(Transform parent, string indent)
    {
        foreach (var t in GameObject.all.Select(g => g.transform).Where(t => t.parent == parent && t.gameObject.activeSelf).ToArray())
        {
            var p = t.position;
            // The angle is folded into 0 to 359, so -90 prints as 270 and 360 prints no angle.
            float z = (MathF.Round(t.rotation.eulerAngles.z) % 360 + 360) % 360;
            string text = t.GetComponent<Text>()?.text;
            Console.WriteLine(FormattableString.Invariant($"{indent}{t.gameObject.name} ({p.x:0.##}, {p.y:0.##}){(z != 0 ? $" {z}°" : "")}{(text != null ? $" \"{text}\"" : "")}"));
            Look(t, indent + "  ");
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from it. SetActive wakes
    /// nothing here during a build.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(GameObject g, params object[] fields) where T : Component, new() => Set(g.AddComponent<T>(), fields);

    static T Set<T>(T c, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Fields are looked up by name on T, private ones included, from name/value pairs.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }

    /// <summary>
    /// Every clickable gets HighLine as its first child and Graphics as its second. The tests reach
    /// them through children[0] and children[1].
    /// </summary>
    static T Clickable<T>(string name, Transform parent, float x, params object[] fields) where T : Component, new()
    {
        var g = Obj(name, parent, x);
        return Add<T>(g, ["highLine", Obj("HighLine", g.transform), "graphics", Obj("Graphics", g.transform), .. fields]);
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Words(GameObject g, string es, string en)
    {
        g.AddComponent<Text>().resizeTextMaxSize = 60;
        Add<TextLanguage>(g, "ES", es, "EN", en);
    }

    static GameObject Tagged(string name, string tag)
    {
        var g = Obj(name);
        g.tag = tag;
        return g;
    }

    /// <summary>
    /// Every scene gets a MainCamera-tagged camera whose AudioSource GameManager takes, a Fade with
    /// a hidden black child, and a GameManager. Builders call this first because their later fields
    /// read fade and cameraAudio.
    /// </summary>
    static void Common(GameObject animation = null)
    {
        var camera = Tagged("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        cameraAudio = camera.AddComponent<AudioSource>();
        var f = Tagged("Fade", "Fade");
        fade = Add<Fade>(f, "black", Obj("Negro", f.transform));
        Add<GameManager>(Tagged("GameManager", "GameManager"), "firstAnimation", animation, "papelAudio", Clip("papel"));
    }

    static void Portada()
    {
        Common();
        var portada = Obj("Portada");
        var flags = Obj("Banderas");
        Obj("ES", flags.transform, -1);
        Obj("EN", flags.transform, 1);
        var buttons = Obj("Botones");
        Words(Obj("Jugar", buttons.transform, 0, 1), "Jugar", "Play");
        Words(Obj("Salir", buttons.transform, 0, -1), "Salir", "Quit");
        portada.AddComponent<AudioSource>();
        // global:: is needed because this class's Portada method hides the Portada type.
        Add<global::Portada>(portada, "buttons", buttons, "flats", flags, "clickedAudio", Clip("click"));
    }

    static void Shop()
    {
        Common(Obj("Cliente", active: false));
        var book = Clickable<Book>("Book", null, -3, "toActive", Obj("Pagina", active: false), "eresLibro", true, "activarAnimPrinc", true, "fade", fade);
        // Set after creation because toDesactive is the book's own object and the exclamation mark
        // is its child.
        Set(book, "toDesactive", book.gameObject, "exclamacion", Obj("Exclamacion", book.transform, 0, 1));
        Clickable<CajaRegistradora>("CajaRegistradora", null, 0, "audioSource", cameraAudio, "sound", Clip("caja"));
        Clickable<Reloj>("Reloj", null, 3, "place", Reloj.Place.Shop, "clickAudio", Clip("reloj"));
        Obj("Tutorial", null, 0, 2).AddComponent<TutorialDisable>();
    }

    static void WorkShop()
    {
        Common();
        // The five clock templates sit under an inactive parent, so Find skips them. The tests
        // look for copies named like Reloj1(Clone), the name Instantiate gives.
        var prefabs = Obj("Prefabs", active: false);
        var relojes = new GameObject[5];
        var gears = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            relojes[i] = Clickable<Reloj>("Reloj" + (i + 1), prefabs.transform, 0, "place", Reloj.Place.WorkShop, "sceneToLoad", "Nivel0" + (i + 1), "clickAudio", Clip("reloj")).gameObject;
            gears[i] = Obj("Engranaje" + (i + 1), null, i - 2, 2);
        }
        var last = Clickable<LastReloj>("LastReloj", null, 3, "clickAudio", Clip("reloj"));
        Set(last, "animLastReloj", Obj("AnimLastReloj", last.transform, active: false));
        Add<WorkShopManager>(Obj("WorkShopManager"), "reloj", relojes, "gear", gears, "lastReloj", last.gameObject, "relojHolder", Obj("Holder", null, 0, -1).transform);
    }

    static void Nivel(int n)
    {
        Common();
        // String here is the game's component (Add<String> needs a Component). Global types win
        // over those imported by using.
        var strings = new String[2];
        for (int i = 0; i < 2; i++)
        {
            var s = Obj("String" + (i + 1), null, 0, 1.5f - 3 * i);
            var graphics = Obj("Cuerda", s.transform);
            graphics.tag = "String";
            // Turned 90°, the 4 by 0.2 collider spans only 0.1 either side in x and misses the
            // ends at x = -2 and 2. At 0°, its half-width of 2 plus an end's 0.2 exceeds the 2
            // between centres, so both ends overlap it.
            graphics.transform.Rotate(0, 0, 90);
            graphics.AddComponent<Collider2D>().size = new Vector3(4, 0.2f, 0);
            var ends = new CheckString[2];
            for (int j = 0; j < 2; j++)
            {
                var end = Obj("Extremo" + (j + 1), s.transform, 4 * j - 2);
                end.AddComponent<Collider2D>().size = new Vector3(0.4f, 0.4f, 0);
                ends[j] = end.AddComponent<CheckString>();
            }
            strings[i] = Add<String>(s, "stringGraphics", graphics, "checkString", ends, "cadenaClick", Clip("cadena"));
            var button = Obj("Button" + (i + 1), s.transform, 3);
            Add<StringButton>(button, "holder", Obj("Holder", button.transform));
        }
        Add<StringManager>(Obj("StringManager"), "strings", strings, "IDtoActive", "Nivel0" + n, "sceneToLoad", "SpeedUp0" + n, "ganarAudio", Clip("ganar"), "perderAudio", Clip("perder"));
    }

    static void Cutscene(int n)
    {
        Common();
        // Customer n's cutscene waits 5 s, then goes to Shop.
        Add<SpeedUp>(Obj("SpeedUp"), "IDPlayer", n, "timeToWait", 5f, "sceneToLoad", "Shop");
    }

    static void Pendulo()
    {
        Common();
        Tagged("PendantManager", "PendantManager").AddComponent<PendantManager>().pulsarGrande = true;
        Add<Target>(Obj("Grande", null, -2), "puntosPositivos", true, "pendantGrande", true);
        Add<Target>(Obj("Pequeno"), "puntosPositivos", true);
        // Fallo keeps both flags at their defaults.
        Add<Target>(Obj("Fallo", null, 2));
    }

    static void Credits()
    {
        Common();
        Words(Obj("Creditos"), "Gracias por jugar", "Thanks for playing");
    }
}
