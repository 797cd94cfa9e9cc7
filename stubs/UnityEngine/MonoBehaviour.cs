// Stand-in for the game engine's MonoBehaviour (UnityEngine): Invoke and coroutines run by Engine.Frame.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string pmethodName, float ptime) { Engine.AddInvoke(this, pmethodName, ptime, -1f); }

        public void InvokeRepeating(string pmethodName, float ptime, float prepeatRate) { Engine.AddInvoke(this, pmethodName, ptime, prepeatRate); }

        public void CancelInvoke() { Engine.CancelInvoke(this, null); }

        public void CancelInvoke(string pmethodName) { Engine.CancelInvoke(this, pmethodName); }

        public Coroutine StartCoroutine(IEnumerator proutine) { return Engine.StartCoroutine(this, proutine); }

        public void StopCoroutine(Coroutine proutine) { if (proutine != null) proutine.stopped = true; }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }
}
