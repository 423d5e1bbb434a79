// Stands in for the Unity engine's UnityEngine.Events (UnityEvent, UnityAction), written for this project.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.RemoveAll(l => l == call); }

        public void Invoke()
        {
            foreach (UnityAction l in listeners.ToArray()) l();
        }
    }
}
