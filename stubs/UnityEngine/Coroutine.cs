// Stand-in for the game engine's Coroutine (UnityEngine): a running IEnumerator and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;
        internal bool stopped;
        internal bool done;
    }
}
