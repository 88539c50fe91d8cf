// Stand-in for the Unity engine (UnityEngine.Object, Component, Behaviour, MonoBehaviour, GameObject, Transform).
// Not the engine: plain state and a frame loop (Engine.cs) so the project's scripts can run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        public Transform transform;
    }

    public class Transform : Component
    {
    }

    public class RectTransform : Transform
    {
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
}
