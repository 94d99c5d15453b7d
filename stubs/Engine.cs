// Stand-in for the Unity player's loop, which Unity itself runs: what a host (example/, tests/) calls
// to step frames, to clear the scene and to build a scene when SceneManager.LoadScene asks for one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string methodName;
            public float delay;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        // Set by the host: builds the named scene
        public static Action<string> BuildScene;

        public static Transform[] Roots
        {
            get { return roots.ToArray(); }
        }

        // One frame: Start where it is due, Update, due Invokes, then each coroutine one step
        public static void Step(float frameSeconds)
        {
            Time.deltaTime = frameSeconds * Time.timeScale;

            foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => !b.started && b.isActiveAndEnabled))
            {
                behaviour.started = true;
                behaviour.SendMessage("Start");
            }

            foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => b.started && b.isActiveAndEnabled))
            {
                behaviour.SendMessage("Update");
            }

            foreach (Invocation invocation in invokes.ToArray())
            {
                invocation.delay -= Time.deltaTime;

                if (invocation.delay <= 0f && invokes.Remove(invocation) && invocation.target)
                {
                    invocation.target.SendMessage(invocation.methodName);
                }
            }

            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && !coroutine.Value.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        // Destroys every object, kept ones too, and sets time running again: a fresh start
        public static void Clear()
        {
            foreach (Transform root in Roots)
            {
                Object.Destroy(root.gameObject);
            }

            invokes.Clear();
            Time.timeScale = 1f;
        }

        // Sends Awake, OnEnable and OnDisable where an object's being active has changed, down its hierarchy
        internal static void Refresh(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken && gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.SendMessage("Awake");
                }

                if (behaviour.isActiveAndEnabled != behaviour.onEnableSent)
                {
                    behaviour.onEnableSent = !behaviour.onEnableSent;
                    behaviour.SendMessage(behaviour.onEnableSent ? "OnEnable" : "OnDisable");
                }

                if (!gameObject.activeInHierarchy)
                {
                    coroutines.RemoveAll(coroutine => coroutine.Key == behaviour);
                }
            }

            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            Refresh(gameObject);
            Forget(gameObject.transform);

            (gameObject.transform.parent?.children ?? roots).Remove(gameObject.transform);
        }

        private static void Forget(Transform transform)
        {
            transform.gameObject.destroyed = true;

            foreach (Component component in transform.gameObject.components)
            {
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }

            foreach (Transform child in transform.children)
            {
                Forget(child);
            }
        }
    }
}
