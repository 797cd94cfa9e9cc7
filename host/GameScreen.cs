// Part of the start: prints what the screen shows after `frames`, how often EventManager's and
// GameController's events were raised since the last print, and the new texts of visible labels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

public class GameScreen
{
    /// <summary>
    /// Number of raises per event name since the last Print. Print empties it, so each report
    /// covers only the frames run since the previous one.
    /// </summary>
    private readonly Dictionary<string, int> counts = new Dictionary<string, int>();
    /// <summary>
    /// Event names in the order reflection listed them. Print walks this list instead of the
    /// dictionary, so the events line always comes out in the same order.
    /// </summary>
    private readonly List<string> order = new List<string>();
    /// <summary>
    /// The last text printed for each label. A label is printed again only when its text differs
    /// from this entry.
    /// </summary>
    private readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();

    public GameScreen()
    {
        foreach (Type type in new[] { typeof(EventManager), typeof(GameController) })
        {
            // Each public static event of the two types gets a compiled handler that ignores its
            // arguments and only calls Count with the event's short name.
            foreach (EventInfo e in type.GetEvents(BindingFlags.Public | BindingFlags.Static))
            {
                // "EventPickupCoin" is counted as "PickupCoin". A name without the prefix is used
                // as it is.
                string name = e.Name.StartsWith("Event") ? e.Name.Substring(5) : e.Name;
                order.Add(name);
                // The lambda's parameters copy the delegate's Invoke signature, so Compile yields
                // exactly the delegate type that AddEventHandler requires.
                ParameterExpression[] parameters = e.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                // Count is private, so the lookup needs NonPublic | Instance. The constant binds
                // the call to this GameScreen.
                Expression body = Expression.Call(Expression.Constant(this), typeof(GameScreen).GetMethod("Count", BindingFlags.NonPublic | BindingFlags.Instance), Expression.Constant(name));
                // The target is null because the events are static.
                e.AddEventHandler(null, Expression.Lambda(e.EventHandlerType, body, parameters).Compile());
            }
        }
    }

    private void Count(string pname)
    {
        int n;
        // The first raise leaves n at 0, so the stored count becomes 1.
        counts.TryGetValue(pname, out n);
        counts[pname] = n + 1;
    }

    public void Print()
    {
        Console.WriteLine(ScreenLine());
        // Only names that were raised are listed. For example, counts {PickupCoin: 3} prints
        // "PickupCoin x3".
        List<string> raised = order.Where(n => counts.ContainsKey(n)).Select(n => n + " x" + counts[n]).ToList();
        Console.WriteLine("[events] " + (raised.Count > 0 ? string.Join(", ", raised) : "none"));
        counts.Clear();
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            UIPanel panel = label.GetComponentInParent<UIPanel>();
            // A label is skipped when it is disabled, has no UIPanel above it, or sits in a panel
            // whose alpha is 0 or less.
            if (!label.enabled || panel == null || panel.alpha <= 0f)
                continue;
            string text;
            // A label keeps its entry while hidden. If it is shown again with unchanged text, it
            // is not reprinted.
            if (shown.TryGetValue(label, out text) && text == label.text)
                continue;
            shown[label] = label.text;
            Console.WriteLine("[label] " + label.name + ": " + label.text);
        }
    }

    public static string ScreenLine()
    {
        // Every singleton read here must exist. A missing one throws, and Program prints that as
        // an error line.
        GameController game = GameController.Instance;
        PlayerVehicle car = game.playerVehicle;
        float lane = car.TrackFollower.GetLaneOffset().x;
        // The invariant culture keeps a decimal point: a speed of 12.345 prints "12.3". The gear
        // is 1-based, so CurrentGearId 0 shows gear=1. The lane comes from the sign of the x
        // offset: 0.4 gives right, -0.4 gives left, exactly 0 gives center.
        return string.Format(CultureInfo.InvariantCulture,
            "[screen] t={0:F1} state={1} over={2} ui={3} car={4} gear={5} rpm={6} speed={7:F1} fuel={8:F1} coins={9} distance={10}m lane={11} engine={12} scenery={13} stage={14}",
            Time.time, game.State, game.GameOverState, UIController.Instance.uiType, car.name, car.Gearbox.CurrentGearId + 1,
            car.Engine.Rpm, car.Speed, car.Fuel, PlayerProfile.Instance.Coins, PlayerProfile.Instance.DistanceCurrent,
            lane > 0f ? "right" : lane < 0f ? "left" : "center", car.Engine.State, SceneController.Instance.Scenery, GeneratorStatic.Instance.Stage);
    }
}
