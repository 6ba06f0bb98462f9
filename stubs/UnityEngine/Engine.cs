// Part of the engine's stand-in (stubs/UnityEngine): the host's side, which runs the frames.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame at a time with the names the host holds, and sets scene data.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();

        public static void Frame(params string[] held)
        {
            Input.Hold(held);
            SceneManager.Apply();
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                script.Send("Awake");
            }
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled))
                script.Send("FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled))
                script.Send("Update");
            foreach (GameObject obj in destroying)
            {
                obj.transform.siblings.Remove(obj.transform);
                All(obj.transform).ForEach(o => o.destroyed = true);
            }
            destroying.Clear();
            SceneManager.Apply();
            Time.time += Time.deltaTime;
        }

        /// <summary>
        /// Every object of the scene, parents before their children.
        /// </summary>
        public static List<GameObject> All() => roots.SelectMany(All).ToList();

        /// <summary>
        /// Gives a private field the value a scene would give it.
        /// </summary>
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

        private static List<GameObject> All(Transform root) =>
            new[] { root.gameObject }.Concat(root.children.SelectMany(All)).ToList();

        private static List<MonoBehaviour> Scripts() =>
            All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
