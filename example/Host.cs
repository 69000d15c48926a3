// The host program that plays Unity's part: it registers the scenes, builds them from the game's
// real components, and turns typed commands into clicks, key presses and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>
    /// Method names that Call refuses to run, matched against the part after the dot whatever type
    /// comes before it. "call MainMenu.UnLockAllLevels" prints a refusal, and Execute still runs
    /// its usual frame afterwards.
    /// </summary>
    static readonly string[] storeOnly =
    {
        "YesNoAdsPurchased", "YesUnlockAllCharacters", "YesUnlockAllLevel", "YesUnlockAllPurchased",
        "UnLockAllCharacters", "UnLockAllLevels",
    };

    /// <summary>Inspector choices of the Splash scene.</summary>
    public bool deleteAllWhenStart;
    /// <summary>
    /// These Inspector choices are copied into the Splash component each time BuildSplash runs, so
    /// a change takes effect the next time the Splash scene is built.
    /// </summary>
    public Splash.IAP iap = Splash.IAP.HaveIAP;
    public AdsManager.AdMode adMode = AdsManager.AdMode.TestMode;

    /// <summary>
    /// Every GameObject made by Obj or Prefab while the current scene is built; Fill walks it
    /// afterwards, and Scene clears it before each build.
    /// </summary>
    readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// Links each toggle built by Switch to the action that the "toggle" command runs after
    /// flipping it; it is cleared with made at each scene build.
    /// </summary>
    readonly Dictionary<Toggle, Action> toggleHandlers = new Dictionary<Toggle, Action>();

    /// <summary>A fresh launch: registers the scenes in build order, loads Splash and runs a frame.</summary>
    public void Start()
    {
        // Static fields keep their values between calls, so these counters are set back by hand to
        // give every Start the same launch state.
        Engine.Reset();
        GameStateManager.adsCounter = 0;
        GameStateManager.rateScreenCounter = 1;
        LevelSelect.adsCounter = 0;
        CharacterSelection.adsCounter = 0;
        LevelReseter.mapCheckerStatic = 0;
        // The three story scenes register the same builder, so each one gets the same level
        // layout.
        Scene("Splash", BuildSplash);
        Scene("Menus", BuildMenus);
        Scene("StoryOne_Levels", BuildLevel);
        Scene("StoryTwo_Levels", BuildLevel);
        Scene("StoryThree_Levels", BuildLevel);
        Engine.LoadScene("Splash");
        Engine.Frame();
    }

    /// <summary>
    /// The engine runs this wrapper each time the scene is built: it clears the lists, runs the
    /// builder, then runs Fill. Fill comes last because it only sets serialized fields that the
    /// builder left null.
    /// </summary>
    void Scene(string name, Action build)
    {
        Engine.AddScene(name, () =>
        {
            made.Clear();
            toggleHandlers.Clear();
            build();
            Fill();
        });
    }

    public void Run(TextReader input)
    {
        string line;
        // The loop ends at the end of input, once quit is requested, or when Execute returns
        // false.
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            // With redirected input the command is echoed, so a transcript shows each command
            // before its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Execute(line)) break;
        }
    }

    /// <summary>Runs one command and then one frame; false once the game is to stop.</summary>
    public bool Execute(string line)
    {
        // A null separator array splits on any whitespace. "type  NameInput  Ann Lee" gives the
        // words type, NameInput, Ann and Lee.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // rest is the trimmed text after the first word, with inner spacing kept; for the line
        // above it is "NameInput  Ann Lee".
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        // Commands that return false (wait, quit) get no frame here; the result only tells Run
        // whether to go on.
        try { if (!Command(words, rest)) return !Application.quitRequested; }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            // Bad input, such as a missing word, an unknown key name or an unknown type, is
            // reported and the loop goes on with no frame. A TargetInvocationException is not
            // caught, so it leaves Execute.
            Console.WriteLine("Can't do '" + line.Trim() + "': " + e.Message);
            return true;
        }
        // Every command that returns true is followed by exactly one frame.
        Engine.Frame();
        return !Application.quitRequested;
    }

    /// <summary>Carries out one command; false when no frame is to follow it.</summary>
    bool Command(string[] words, string rest)
    {
        // Command words are matched case-sensitively.
        switch (words[0])
        {
            case "call": Call(words.Skip(1).ToArray()); break;
            // rest minus the object name is the text. For "type NameInput  Ann Lee",
            // rest.Substring(9) is "  Ann Lee", which trims to "Ann Lee".
            case "type": Find(words[1]).GetComponent<InputField>().text = rest.Substring(words[1].Length).Trim(); break;
            case "toggle":
                Toggle toggle = Find(words[1]).GetComponent<Toggle>();
                // isOn is flipped directly, then the handler that Switch registered is run; a
                // toggle not built by Switch only flips.
                toggle.isOn = !toggle.isOn;
                if (toggleHandlers.TryGetValue(toggle, out Action handler)) handler();
                break;
            // The key name is matched to a KeyCode member ignoring case; an unknown name throws
            // and is reported by Execute.
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
            // Wait runs its own frames, so false keeps Execute from adding one. The invariant
            // culture makes "0.5" parse with a dot on any machine.
            case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return false;
            case "show": Show(); break;
            case "prefs":
                foreach (var pair in PlayerPrefs.Entries) Console.WriteLine(pair.Key + " = " + pair.Value);
                break;
            // Returning false skips the frame, and Execute then returns false, which ends Run.
            case "quit": Application.quitRequested = true; return false;
            default: Console.WriteLine("Unknown command: " + words[0]); break;
        }
        return true;
    }

    public void Wait(float seconds)
    {
        // The frame count is seconds / frameLength, rounded to even. With a frame length of 0.02,
        // "wait 1" runs 50 frames. The loop stops early if the game asks to quit.
        for (int i = 0; i < Math.Round(seconds / Engine.frameLength) && !Application.quitRequested; i++) Engine.Frame();
    }

    void Call(string[] args)
    {
        // A name without a dot leaves no name[1], and the resulting exception is reported by
        // Execute.
        string[] name = args[0].Split('.');
        if (storeOnly.Contains(name[1]))
        {
            Console.WriteLine("Refused: only the store calls " + name[1]);
            return;
        }
        // Takes the first type in the game's assembly with that simple name; when none matches,
        // First throws and Execute reports it.
        Type type = typeof(Splash).Assembly.GetTypes().First(t => t.Name == name[0]);
        Component target = Component(type);
        if (!target) { Console.WriteLine("No " + name[0] + " in the scene"); return; }
        string[] values = args.Skip(1).ToArray();
        // Overloads are tried in GetMethods order, and the first one with the same name, the same
        // argument count and every argument convertible is called.
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name != name[1] || parameters.Length != values.Length) continue;
            object[] converted = new object[values.Length];
            // i stops at the first argument that converts to null; if it stops short, that
            // overload is skipped.
            int i = 0;
            while (i < values.Length && (converted[i] = Convert(values[i], parameters[i].ParameterType)) != null) i++;
            if (i < values.Length) continue;
            Engine.Call(target, method, converted);
            return;
        }
        // Reached only when no overload took the given words.
        Console.WriteLine("No " + args[0] + " that takes " + string.Join(" ", values));
    }

    /// <summary>A scene object's name becomes that GameObject, a number a number; null when it can't.</summary>
    object Convert(string value, Type type)
    {
        // A GameObject argument is found by Find; when no object matches it is null, so the
        // overload is rejected.
        if (type == typeof(GameObject)) return Find(value);
        if (type == typeof(string)) return value;
        // "3" becomes 3 for an int, "1.5" becomes 1.5 for a float. Any failed conversion gives
        // null, so Call moves on to the next overload.
        try { return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture); }
        catch (Exception) { return null; }
    }

    /// <summary>The scene's active component of that type, else the first one.</summary>
    public Component Component(Type type)
    {
        // first holds the earliest instance in scene order. It is returned only when no match is
        // both active and enabled, and it stays null when there is no match at all.
        Component first = null;
        foreach (GameObject go in Engine.SceneObjects())
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!type.IsInstanceOfType(c)) continue;
                // A component that is not a Behaviour counts as enabled once its object is active
                // in the hierarchy.
                if (go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) return c;
                if (first == null) first = c;
            }
        return first;
    }

    public T Get<T>() where T : Component { return (T)Component(typeof(T)); }

    /// <summary>A scene object by its name, its path or the end of its path, an active one first.</summary>
    public GameObject Find(string name)
    {
        // Matches the exact name, the full path, or a path ending in "/" plus the name.
        // "Canvas/MainMenu/ExitButton" is found by "ExitButton", by "MainMenu/ExitButton" or by
        // the whole path.
        List<GameObject> all = Engine.SceneObjects().Where(g => g.name == name || Path(g) == name || Path(g).EndsWith("/" + name)).ToList();
        // An active match wins; otherwise the first in scene order is returned, and null when
        // nothing matches.
        return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
    }

    static string Path(GameObject go)
    {
        // Joins the names from the root down with "/", for example "Canvas/SettingsPanel/Sound".
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    void Show()
    {
        foreach (GameObject go in Engine.SceneObjects())
        {
            // Skipping objects that are inactive in the hierarchy also hides everything under an
            // inactive parent.
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.GetComponents<Component>())
            {
                // Each component prints in the first branch it fits. Text and Image print only
                // when enabled, toggles and input fields whatever their state. A fill of 0.5
                // prints as "0.50".
                if (c is Text text && text.enabled) Console.WriteLine(Path(go) + ": \"" + text.text + "\"");
                else if (c is Image image && image.enabled) Console.WriteLine(Path(go) + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                else if (c is Toggle toggle) Console.WriteLine(Path(go) + ": " + (toggle.isOn ? "on" : "off"));
                else if (c is InputField field) Console.WriteLine(Path(go) + ": [" + field.text + "]");
            }
        }
    }

    /// <summary>
    /// Every object is recorded in made so that Fill reaches it; objects asked to be inactive are
    /// switched off after parenting.
    /// </summary>
    GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (!active) go.SetActive(false);
        made.Add(go);
        return go;
    }

    T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    Image Picture(string name, GameObject parent, float fill = 1)
    {
        Image image = Add<Image>(name, parent);
        image.fillAmount = fill;
        return image;
    }

    /// <summary>A toggle, on; one of a group is built off, so that the scene's script chooses the one on.</summary>
    Toggle Switch(string name, GameObject parent, Action onChange, ToggleGroup group = null)
    {
        Toggle toggle = Add<Toggle>(name, parent);
        // A later Switch on the same toggle replaces its handler.
        toggleHandlers[toggle] = onChange;
        // A null group fails this test, so toggles outside a group stay on.
        if (group) { toggle.isOn = false; toggle.group = group; }
        return toggle;
    }

    GameObject Prefab(string name)
    {
        // Prefabs go into made too, so Fill covers their components. Their roots are not scene
        // objects, so their component fields always get a new child rather than a scene component.
        GameObject go = Engine.NewPrefab(name);
        made.Add(go);
        return go;
    }

    /// <summary>As Unity's serializer does: each serialized field of the game's components that
    /// the builder left unset gets a value. A string becomes "", an array or list an empty one, a
    /// GameObject a new inactive child named after the field, a component the scene's only one of
    /// that type or else a new child that holds one.</summary>
    void Fill()
    {
        // The scene set is taken once; objects that Fill creates hang under existing owners, so
        // their roots are already in it.
        HashSet<GameObject> scene = new HashSet<GameObject>(Engine.SceneObjects());
        // An index loop is used because Obj adds to made during the loop, and the children added
        // this way have their own fields filled in later passes.
        for (int i = 0; i < made.Count; i++)
        {
            GameObject owner = made[i];
            bool inScene = scene.Contains(owner.transform.root.gameObject);
            foreach (Component c in owner.GetComponents<Component>())
            {
                // Engine components, from the assembly that holds GameObject, are skipped; only
                // the game's scripts are filled.
                if (c.GetType().Assembly == typeof(GameObject).Assembly) continue;
                foreach (FieldInfo f in Engine.SerializedFields(c.GetType()))
                {
                    // Only null fields are set, so everything the builder assigned is kept;
                    // value-type fields are never null and are left as they are.
                    if (f.GetValue(c) != null) continue;
                    Type t = f.FieldType;
                    // Arrays whose element type is generic, and collection types other than
                    // List<>, stay null.
                    if (t == typeof(string)) f.SetValue(c, "");
                    else if (t.IsArray && !t.GetElementType().IsGenericType) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                    else if (t == typeof(GameObject)) f.SetValue(c, Obj(f.Name, owner, false));
                    else if (typeof(Component).IsAssignableFrom(t) && !typeof(Transform).IsAssignableFrom(t))
                    {
                        // A scene lookup is done only for the game's own component types on
                        // scene-owned objects. Exactly one match is reused; with none or several,
                        // for instance a type that six level objects each carry, a new active
                        // child named after the field holds a fresh component.
                        Component[] found = inScene && t.Assembly == typeof(Splash).Assembly
                            ? made.Where(g => scene.Contains(g.transform.root.gameObject))
                                .SelectMany(g => g.GetComponents<Component>()).Where(t.IsInstanceOfType).ToArray()
                            : new Component[0];
                        f.SetValue(c, found.Length == 1 ? found[0] : Obj(f.Name, owner).AddComponent(t));
                    }
                }
            }
        }
    }
}
