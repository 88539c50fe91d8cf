// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T0>): runtime listeners added and invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void Add(Delegate listener)
        {
            if (listener != null)
                m_Listeners.Add(listener);
        }

        // A copy, so a listener may add or remove listeners while the event runs.
        protected Delegate[] Listeners()
        {
            return m_Listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void Invoke()
        {
            foreach (Delegate d in Listeners())
                ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Listeners())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
