// Stand-in for the game engine's Animator (UnityEngine): the state played, no animation.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string pstateName) { currentState = pstateName; }

        public void Stop() { currentState = null; }

        public void SetTime(double ptime) { }

        public void SetBool(string pname, bool pvalue) { }
    }
}
