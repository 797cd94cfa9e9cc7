// Stand-in for the game engine's AudioSource (UnityEngine): plain state, no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}
