// Stand-in for the game engine's Animator (UnityEngine): the state played and the parameters set,
// no animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string currentState { get; private set; }

        public void Play(string pstateName) { currentState = pstateName; }

        public void Stop() { currentState = null; }

        public void SetTime(double ptime) { }

        public void SetBool(string pname, bool pvalue) { bools[pname] = pvalue; }

        public bool GetBool(string pname)
        {
            bool v;
            return bools.TryGetValue(pname, out v) && v;
        }
    }
}
