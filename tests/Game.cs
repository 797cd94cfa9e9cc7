// Test helper: the game scene, built once per test process as the start program builds it (the
// game's singletons and static events allow one scene per process); each test starts from a reset
// game with cleared prefs.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    private static bool loaded;

    public static PlayerVehicle Car { get { return GameController.Instance.playerVehicle; } }

    /// <summary>
    /// A fresh game on the main menu: prefs cleared, Random seeded, no traffic unless asked for.
    /// </summary>
    public static void New(bool ptraffic = false)
    {
        if (!loaded)
        {
            Engine.PrefsFile = null;
            GameScenes.Register();
            Engine.LoadScene(0);
            Engine.Frame();
            Engine.Frame();
            loaded = true;
        }
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        DebugSettings.Instance.NoTraffic = !ptraffic;
        GameSettings.Instance.keyboardControls = false;
        GameController.Instance._OnButtonResetGame();
        Frames(2);
    }

    public static void Frames(int pcount)
    {
        for (int i = 0; i < pcount; i++)
            Engine.Frame(1f / 60f);
    }

    /// <summary>
    /// Runs frames until pcondition holds; false when it does not within pmaxFrames.
    /// </summary>
    public static bool Until(Func<bool> pcondition, int pmaxFrames)
    {
        for (int i = 0; i < pmaxFrames; i++)
        {
            if (pcondition())
                return true;
            Engine.Frame(1f / 60f);
        }
        return pcondition();
    }

    public static void Start()
    {
        GameController.Instance._OnButtonStartGame();
        Frames(1);
    }

    /// <summary>
    /// The finger on the pedal slider at pvalue (0.405 is its rest; above is throttle, below brake).
    /// </summary>
    public static void Pedal(float pvalue)
    {
        UnityEngine.Object.FindObjectOfType<UIThrottleBrake>().OnPress();
        UnityEngine.Object.FindObjectOfType<UISlider>().value = pvalue;
    }

    public static void ReleasePedal()
    {
        UnityEngine.Object.FindObjectOfType<UIThrottleBrake>().OnRelease();
        Frames(1);
    }

    /// <summary>
    /// Off the pedal, the shift-up button, then the pedal at pvalue again.
    /// </summary>
    public static void ShiftUp(float pvalue)
    {
        ReleasePedal();
        UnityEngine.Object.FindObjectOfType<UIThrottleBrake>()._ShiftUp();
        Pedal(pvalue);
    }

    /// <summary>
    /// A traffic vehicle from its pool at the start of street pstreet, in the right lane.
    /// </summary>
    public static TrafficVehicle PlaceTraffic(int pid, int pstreet)
    {
        TrafficVehicle vehicle = FastPoolManager.FastInstantiate(pid, Vector3.zero, Quaternion.identity, null).GetComponent<TrafficVehicle>();
        ((TrackFollowerTraffic)vehicle.trackFollower).Init(GeneratorStatic.Instance.StreetElements[pstreet]);
        vehicle.trackFollower.SetLaneRight();
        TrafficController.Instance.trafficVehicles.Add(vehicle);
        return vehicle;
    }

    /// <summary>
    /// What the game prints while paction runs.
    /// </summary>
    public static string Output(Action paction)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            paction();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }

    /// <summary>
    /// Runs the start program as its own process with the typed pcommands and its prefs in pprefs.
    /// </summary>
    public static string Host(string pprefs, params string[] pcommands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(GameScenes).Assembly.Location + "\" --seed 5 --prefs \"" + pprefs + "\"");
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(string.Join("\n", pcommands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}
