// Stand-in for the game engine's SceneManager: loads the scene the start program registered under a
// build index (Engine.RegisterScene), at the end of the current frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int psceneBuildIndex) { Engine.RequestScene(psceneBuildIndex); }
    }
}
