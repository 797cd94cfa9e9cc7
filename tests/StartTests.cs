/*
 * Starts the game as a player would and checks scene loading and ending. Two tests run Game.Host
 * with a new prefs file. The third loads the game's assemblies again in a collectible
 * AssemblyLoadContext and drives scene 0, the game scene and the game scene again through the
 * Engine type by reflection. It then looks for event handlers still attached to destroyed objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneZeroLoadsTheGameWhichStartsFromTheMainMenu()
    {
        string output = Game.Host(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"), "frames 10", "call GameController._OnButtonStartGame", "frames 60");

        // Ten frames after loading, the game is idle on Main with the first car; after start and
        // 60 frames it runs on the game screen, and no error line is printed.
        Assert.Contains("state=Idle over=Undefined ui=Main car=Combi", output);
        Assert.Contains("state=Running over=Undefined ui=Game car=Combi", output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// Only the achievements' OnDestroy stores the unlocked optimal-distance flags.
    /// </summary>
    [Fact]
    public void QuittingEndsTheSceneSoWhatIsSavedOnDestroyIsKept()
    {
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Game.Host(prefs, "frames 10", "quit");
        string saved = File.ReadAllText(prefs);
        File.Delete(prefs);

        // Values are stored as strings with a type prefix, s here and i in the other tests' prefs
        // files.
        Assert.Contains("\"optimal_distance_1\":\"s:False\"", saved);
        Assert.Contains("\"optimal_distance_2\":\"s:False\"", saved);
    }

    /// <summary>
    /// The game's assemblies in a load context of their own, so the shared scene and its statics
    /// stay as they are: scene 0, the game scene, then the game scene once more.
    /// </summary>
    [Fact]
    public void TheGameSceneLoadedAgainStartsCleanAndNoHandlerOfTheOldOneIsLeft()
    {
        // The context resolves only Game* assemblies from the test directory, so the game code and
        // its statics are separate copies while every other assembly is shared.
        SceneContext context = new SceneContext(Path.GetDirectoryName(typeof(GameScenes).Assembly.Location));
        Assembly game = context.LoadFromAssemblyName(typeof(GameController).Assembly.GetName());
        context.LoadFromAssemblyName(typeof(GameScenes).Assembly.GetName()).GetType("GameScenes").GetMethod("Register").Invoke(null, null);
        Type engine = game.GetType("UnityEngine.Engine");
        // load(scene, frames) loads the scene unless scene is negative, then steps that many
        // frames of 1/60 s each.
        Action<int, int> load = (pscene, pframes) =>
        {
            if (pscene >= 0)
                engine.GetMethod("LoadScene").Invoke(null, new object[] { pscene });
            for (int i = 0; i < pframes; i++)
                engine.GetMethod("Frame").Invoke(null, new object[] { 1f / 60f });
        };
        object controller = null;
        string output = Game.Output(() =>
        {
            load(0, 5);
            load(1, 5);
            // The controller is read after the second load, so it belongs to the reloaded scene.
            controller = game.GetType("GameController").GetProperty("Instance").GetValue(null);
            controller.GetType().GetMethod("_OnButtonStartGame").Invoke(controller, null);
            load(-1, 30);
        });

        Assert.DoesNotContain("[error]", output);
        Assert.Equal("Running", controller.GetType().GetProperty("State").GetValue(controller).ToString());
        // Every static delegate field in the game assembly is scanned; a handler whose target is a
        // game Object with its private destroyed flag set is stale and is listed as type, field
        // and handler class.
        FieldInfo destroyed = game.GetType("UnityEngine.Object").GetField("destroyed", BindingFlags.Instance | BindingFlags.NonPublic);
        List<string> stale = new List<string>();
        // Open generic types are skipped because their static fields cannot be read.
        foreach (FieldInfo field in game.GetTypes().Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            Delegate handlers = typeof(Delegate).IsAssignableFrom(field.FieldType) ? (Delegate)field.GetValue(null) : null;
            if (handlers != null)
                stale.AddRange(handlers.GetInvocationList().Where(h => destroyed.DeclaringType.IsInstanceOfType(h.Target) && (bool)destroyed.GetValue(h.Target))
                    .Select(h => field.DeclaringType.Name + "." + field.Name + ": " + h.Method.DeclaringType.Name));
        }
        Assert.Empty(stale);
    }

    private class SceneContext : AssemblyLoadContext
    {
        private readonly string dir;

        /// <summary>
        /// base(true) makes the context collectible.
        /// </summary>
        public SceneContext(string pdir) : base(true) { dir = pdir; }

        protected override Assembly Load(AssemblyName pname)
        {
            string path = Path.Combine(dir, pname.Name + ".dll");
            // Returning null hands every other assembly to the default context.
            return pname.Name.StartsWith("Game") && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }
}
