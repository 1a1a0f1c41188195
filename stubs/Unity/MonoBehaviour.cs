// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke by name (the Unity engine is not available here).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledFired;
        internal bool started;

        // Runs to the first yield now; the rest in the player loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, minFrame = Time.frameCount + 1 });
        }

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(e => e.owner == this && e.method == methodName);
    }
}
