// Stand-in for the game engine's Coroutine (UnityEngine): a running IEnumerator and what it waits for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeTime;
        internal Coroutine waitFor;
        internal bool stopped;
        internal bool done;
    }
}
