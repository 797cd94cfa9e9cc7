// The start: does the engine's part for the game's scripts. It builds scene 0, runs frames and
// feeds the typed commands as input (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] pargs)
    {
        // Without --seed, the tick count makes each run's random values differ.
        int seed = Environment.TickCount;
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-host", "prefs.json");
        // Arguments are read in pairs, such as "--seed 5 --prefs p.json". Unknown flags are
        // skipped along with their value, and a last flag without a value is ignored.
        for (int i = 0; i + 1 < pargs.Length; i += 2)
        {
            if (pargs[i] == "--seed")
                seed = int.Parse(pargs[i + 1], CultureInfo.InvariantCulture);
            else if (pargs[i] == "--prefs")
                prefs = pargs[i + 1];
        }
        // Creates the folder that holds the prefs file, so that saving later does not fail on a
        // missing directory.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
        // Seeded before any scene script runs, so the same seed and commands give the same random
        // values.
        UnityEngine.Random.InitState(seed);
        Engine.PrefsFile = prefs;
        GameScenes.Register();
        // Built before the scene loads, so events raised while loading are already counted.
        GameScreen screen = new GameScreen();
        Engine.LoadScene(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Repeated spaces collapse: "  frames   10 " gives ["frames", "10"].
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            // A failing command, including one with missing words, prints a single error line, and
            // reading continues with the next line.
            try
            {
                Run(words, screen);
            }
            catch (Exception e)
            {
                // Reflection wraps a called method's exception in its own, so the inner message is
                // shown when there is one.
                Console.WriteLine("[error] " + line + ": " + (e.InnerException ?? e).Message);
            }
        }
        // Reached on "quit" or at the end of input.
        Engine.Quit();
        return 0;
    }

    private static void Run(string[] pwords, GameScreen pscreen)
    {
        switch (pwords[0])
        {
            case "frames":
                // Each frame advances 1/60 s, so "frames 60" runs about one second of game time
                // and then prints a single report.
                int count = int.Parse(pwords[1], CultureInfo.InvariantCulture);
                for (int i = 0; i < count; i++)
                    Engine.Frame(1f / 60f);
                pscreen.Print();
                break;
            case "call":
                Call(pwords[1], pwords.Skip(2).ToArray());
                break;
            case "send":
                // GameObject.Find returns only active objects.
                GameObject go = GameObject.Find(pwords[1]);
                if (go == null)
                    throw new ArgumentException("no active object named " + pwords[1]);
                // Only the fourth word is passed, converted by Parse. For example, "send Car
                // SetSpeed 3" sends the int 3.
                if (pwords.Length > 3)
                    go.SendMessage(pwords[2], Parse(pwords[3]), SendMessageOptions.DontRequireReceiver);
                else
                    go.SendMessage(pwords[2], SendMessageOptions.DontRequireReceiver);
                break;
            case "key":
                // Key names ignore case: "space" gives KeyCode.Space.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), pwords[1], true));
                break;
            case "touch":
                // Form: touch fingerId phase x y, for example "touch 0 began 100 200".
                Touch touch = new Touch();
                touch.fingerId = int.Parse(pwords[1], CultureInfo.InvariantCulture);
                touch.phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), pwords[2], true);
                touch.position = new Vector2(float.Parse(pwords[3], CultureInfo.InvariantCulture), float.Parse(pwords[4], CultureInfo.InvariantCulture));
                Engine.AddTouch(touch);
                break;
            case "dialog":
                if (!NativeDialog.Press(int.Parse(pwords[1], CultureInfo.InvariantCulture)))
                    throw new InvalidOperationException("no dialog on screen");
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    /// <summary>
    /// What an NGUI button's EventDelegate does: a public method, static or on the first active
    /// component of the type (or its Instance).
    /// </summary>
    public static object Call(string ptarget, string[] pargs)
    {
        // Splits at the last dot: "PowerUpController._OnButtonUsePowerUp" gives that type and
        // method. A target without a dot makes Substring throw.
        int dot = ptarget.LastIndexOf('.');
        Type type = typeof(GameController).Assembly.GetType(ptarget.Substring(0, dot), true);
        // Takes the first public method with that name and argument count. When several overloads
        // match, the first one listed wins.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
            .First(m => m.Name == ptarget.Substring(dot + 1) && m.GetParameters().Length == pargs.Length);
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[pargs.Length];
        for (int i = 0; i < pargs.Length; i++)
        {
            Type p = parameters[i].ParameterType;
            // Enum names ignore case, strings pass through unchanged, and other types use Convert
            // with the invariant culture, so "2.5" becomes 2.5f.
            values[i] = p.IsEnum ? Enum.Parse(p, pargs[i], true) : p == typeof(string) ? pargs[i] : Convert.ChangeType(pargs[i], p, CultureInfo.InvariantCulture);
        }
        object target = null;
        if (!method.IsStatic)
        {
            // Components are found among active objects. Other types need a public static Instance
            // property, and a type with neither throws.
            target = typeof(Component).IsAssignableFrom(type)
                ? UnityEngine.Object.FindObjectOfType(type)
                : type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            if (target == null)
                throw new ArgumentException("no active " + type.Name);
        }
        return method.Invoke(target, values);
    }

    /// <summary>
    /// The order of tries decides the type: "true" becomes a bool, "3" an int, "3.5" a float, and
    /// anything else stays a string.
    /// </summary>
    private static object Parse(string pvalue)
    {
        bool b;
        int i;
        float f;
        if (bool.TryParse(pvalue, out b))
            return b;
        if (int.TryParse(pvalue, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (float.TryParse(pvalue, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            return f;
        return pvalue;
    }
}
