// Stand-in for the Unity player (the host program): it starts the game as the engine would.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each frame runs with this fixed step of a thirtieth of a second, and the loop paces itself
    /// by it; Unity's player takes each frame's time from the real clock instead.
    /// </summary>
    const float kFrameTime = 1f / 30f;

    static readonly BlockingCollection<string> sLines = new BlockingCollection<string>();
    static int sWaitFrames;
    static bool sFast;

    // Usage: Player [--data DIR] [--fast]
    //   --data DIR  folder for PlayerPrefs and downloads (default: a folder under the system temp dir)
    //   --fast      run frames without waiting for real time
    public static void Main(string[] args)
    {
        string dataDir = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
            else if (args[i] == "--fast") sFast = true;
            else
            {
                Console.Error.WriteLine("Player: unknown argument " + args[i] + " (usage: Player [--data DIR] [--fast])");
                Environment.Exit(2);
            }
        }

        Assembly game = Assembly.Load("Game");
        Type start = FindType(game, "UEMainFrame");
        if (start == null)
        {
            Console.Error.WriteLine("Player: the start class UEMainFrame is missing from the game; nothing to start.");
            Environment.Exit(1);
        }

        string root = FindRepoRoot();
        if (root == null)
        {
            Console.Error.WriteLine("Player: no folder holding Assets/ or Game.sln above " + Directory.GetCurrentDirectory());
            Environment.Exit(1);
        }
        if (dataDir == null) dataDir = Path.Combine(Path.GetTempPath(), "GamePlayer", "persistent");
        EngineLoop.Initialize(Path.Combine(root, "Assets"), Path.GetFullPath(dataDir));
        Say("data " + Application.dataPath + ", persistent " + Application.persistentDataPath);
        // A fresh data folder gets the shipped settings file (debugconf.txt), as an installed
        // package would carry it; an existing one is left as the user edited it.
        string conf = Path.Combine(Application.persistentDataPath, "debugconf.txt");
        string shipped = Path.Combine(Application.streamingAssetsPath, "debugconf.txt");
        if (!File.Exists(conf) && File.Exists(shipped))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.Copy(shipped, conf);
            Say("settings: copied " + shipped + " to " + conf);
        }

        Thread reader = new Thread(ReadInput);
        reader.IsBackground = true;
        reader.Start();

        // The first scene holds one object with the start component, as the engine loads it.
        GameObject main = new GameObject("MainFramework");
        // The first scene's one object is built here in code with only the start component, where
        // Unity's player loads the scene and all its objects from the built data.
        main.AddComponent(start);

        Stopwatch clock = Stopwatch.StartNew();
        long frame = 0;
        while (!EngineLoop.quitRequested)
        {
            if (!RunCommands()) break;
            EngineLoop.RunFrame(kFrameTime);
            if (main == null)
            {
                // UEGlobal.ExitGame destroys the start object: the game has ended.
                Say("MainFramework destroyed: the game has exited");
                break;
            }
            frame++;
            if (sWaitFrames > 0) sWaitFrames--;
            // Even fast, a frame waited for pauses a moment so that the network threads can answer.
            if (sFast && sWaitFrames > 0) Thread.Sleep(1);
            if (!sFast)
            {
                // Keeps frames at real time so that the network threads can answer.
                long due = (long)(frame * kFrameTime * 1000);
                long ahead = due - clock.ElapsedMilliseconds;
                if (ahead > 0) Thread.Sleep((int)ahead);
            }
        }
        EngineLoop.Quit();
        Say("quit");
        // The engine's process ends with the game's threads, a connect still waiting among them.
        Environment.Exit(0);
    }

    static Type FindType(Assembly preferred, string name)
    {
        Type t = preferred.GetTypes().FirstOrDefault(x => x.Name == name);
        if (t != null) return t;
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (a.IsDynamic) continue;
            try
            {
                t = a.GetTypes().FirstOrDefault(x => x.Name == name);
            }
            catch (ReflectionTypeLoadException)
            {
                t = null;
            }
            if (t != null) return t;
        }
        return null;
    }

    // The repository: the first folder up from here (or from the program) that holds Game.sln or Assets/.
    static string FindRepoRoot()
    {
        foreach (string from in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return d.FullName;
            }
        }
        foreach (string from in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return d.FullName;
            }
        }
        return null;
    }

    /// <summary>
    /// Driving commands arrive as lines on standard input, which Unity's player does not read. They
    /// are read on a background thread so that frames keep running while no line has come, and the
    /// loop takes them from the shared queue between frames.
    /// </summary>
    static void ReadInput()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null) sLines.Add(line);
        // End of input ends the session, as a typed quit would.
        sLines.Add("quit");
    }

    static void Say(string text)
    {
        Console.Out.WriteLine("[player] " + text);
        Console.Out.Flush();
    }

    // Runs the typed commands that are due; false after quit.
    static bool RunCommands()
    {
        string line;
        while (sWaitFrames == 0 && sLines.TryTake(out line))
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            string cmd = line.Split(' ')[0];
            string rest = line.Substring(cmd.Length).Trim();
            try
            {
                switch (cmd)
                {
                    case "quit":
                        return false;
                    case "wait":
                        int n;
                        if (!int.TryParse(rest, out n) || n < 0) Say("wait: give a number of frames");
                        else sWaitFrames = n;
                        break;
                    case "click":
                    case "press":
                    case "release":
                        Click(cmd, rest);
                        break;
                    case "type":
                        TypeText(rest);
                        break;
                    case "show":
                        Show();
                        break;
                    case "key":
                        KeyCode key;
                        if (!Enum.TryParse(rest, out key)) Say("key: no key named '" + rest + "'");
                        else EngineLoop.PressKey(key);
                        break;
                    default:
                        Say("unknown command '" + cmd + "' (click NAME, press NAME, release NAME, type NAME TEXT, key NAME, show, wait N, quit)");
                        break;
                }
            }
            catch (Exception ex)
            {
                Say(cmd + " failed: " + (ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex));
            }
        }
        return true;
    }

    static string PathOf(Transform t)
    {
        StringBuilder sb = new StringBuilder(t.name);
        for (Transform p = t.parent; p != null; p = p.parent) sb.Insert(0, p.name + "/");
        return sb.ToString();
    }

    // Active objects whose hierarchy path is NAME or ends with "/NAME".
    static List<GameObject> FindByPath(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string p = PathOf(go.transform);
            if (p == name || p.EndsWith("/" + name)) found.Add(go);
        }
        return found;
    }

    static GameObject FindOne(string name)
    {
        if (name.Length == 0)
        {
            Say("give the name (or the end of the path) of an active object");
            return null;
        }
        List<GameObject> found = FindByPath(name);
        if (found.Count == 0)
        {
            Say("no active object named " + name);
            return null;
        }
        if (found.Count > 1) Say(found.Count + " objects match " + name + "; using " + PathOf(found[0].transform));
        return found[0];
    }

    // The NGUI tap: UICamera.Notify sends OnPress(true), OnPress(false), then OnClick to the object;
    // press sends only OnPress(true), release the OnPress(false) and OnClick of a release on the object.
    static void Click(string cmd, string name)
    {
        GameObject go = FindOne(name);
        if (go == null) return;
        Say(cmd + " " + PathOf(go.transform));
        Type uiCamera = FindType(typeof(Program).Assembly, "UICamera");
        MethodInfo notify = uiCamera != null
            ? uiCamera.GetMethod("Notify", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(GameObject), typeof(string), typeof(object) }, null)
            : null;
        string[] names = { "OnPress", "OnPress", "OnClick" };
        object[] args = { true, false, null };
        // A click runs all three NGUI notifications, press runs only the first, and release runs
        // the last two. This stands in for touches and mouse input, which Unity's player takes
        // from the device instead of from typed commands.
        for (int i = cmd == "release" ? 1 : 0; i < (cmd == "press" ? 1 : names.Length); i++)
        {
            if (notify != null) notify.Invoke(null, new object[] { go, names[i], args[i] });
            else go.SendMessage(names[i], args[i], SendMessageOptions.DontRequireReceiver);
        }
    }

    // Sets the UIInput's value and submits it.
    static void TypeText(string rest)
    {
        int space = rest.IndexOf(' ');
        string name = space < 0 ? rest : rest.Substring(0, space);
        string text = space < 0 ? "" : rest.Substring(space + 1);
        GameObject go = FindOne(name);
        if (go == null) return;
        Type inputType = FindType(typeof(Program).Assembly, "UIInput");
        Component input = inputType != null ? go.GetComponent(inputType) : null;
        if (input == null)
        {
            Say(PathOf(go.transform) + " has no UIInput");
            return;
        }
        PropertyInfo value = inputType.GetProperty("value", BindingFlags.Public | BindingFlags.Instance);
        if (value != null) value.SetValue(input, text);
        else inputType.GetField("value").SetValue(input, text);
        MethodInfo submit = inputType.GetMethod("Submit", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
        if (submit != null) submit.Invoke(input, null);
        Say("typed into " + PathOf(go.transform));
    }

    static bool DerivesFrom(Type t, string baseName)
    {
        for (Type b = t; b != null; b = b.BaseType)
        {
            if (b.Name == baseName) return true;
        }
        return false;
    }

    static string Member(object o, string name)
    {
        Type t = o.GetType();
        PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        if (p != null) return Convert.ToString(p.GetValue(o));
        FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance);
        return f != null ? Convert.ToString(f.GetValue(o)) : null;
    }

    // The open dialogs (active DlgPanel components) with their labels' text and their buttons.
    static void Show()
    {
        List<MonoBehaviour> dialogs = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .Where(m => m.isActiveAndEnabled && DerivesFrom(m.GetType(), "DlgPanel")).ToList();
        Say("frame " + Time.frameCount + ", time " + Time.time.ToString("F2") + ": " + dialogs.Count + " open dialog(s)");
        foreach (MonoBehaviour dlg in dialogs)
        {
            Say("dialog " + dlg.GetType().Name + " at " + PathOf(dlg.transform));
            string root = PathOf(dlg.transform);
            foreach (Component c in dlg.GetComponentsInChildren<Component>())
            {
                if (!DerivesFrom(c.GetType(), "UILabel")) continue;
                string text = Member(c, "text");
                if (!string.IsNullOrEmpty(text)) Say("  label " + Relative(root, c.transform) + ": " + text.Replace("\n", "\\n"));
            }
            HashSet<GameObject> buttons = new HashSet<GameObject>();
            foreach (Component c in dlg.GetComponentsInChildren<Component>())
            {
                Type t = c.GetType();
                if (DerivesFrom(t, "UIButton") || DerivesFrom(t, "UIEventListener") || (c is Collider && ((Collider)c).enabled))
                {
                    if (buttons.Add(c.gameObject)) Say("  button " + Relative(root, c.transform));
                }
            }
        }
    }

    static string Relative(string root, Transform t)
    {
        string p = PathOf(t);
        return p.StartsWith(root + "/") ? p.Substring(root.Length + 1) : p;
    }
}
