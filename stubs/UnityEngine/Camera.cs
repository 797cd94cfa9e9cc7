// Stand-in for the game engine's Camera (UnityEngine): Camera.main is the one tagged MainCamera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Cameras)
                {
                    if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
                        return c;
                }
                return null;
            }
        }
    }
}
