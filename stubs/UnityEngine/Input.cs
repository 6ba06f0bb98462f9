// Part of the engine's stand-in (stubs/UnityEngine): typed input and quitting.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// The names the host holds this frame, against those of the frame before.
    /// </summary>
    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>();
        private static HashSet<string> before = new HashSet<string>();

        public static bool anyKeyDown => held.Except(before).Any();

        public static float GetAxisRaw(string axisName) => (held.Contains("Right") ? 1 : 0) - (held.Contains("Left") ? 1 : 0);

        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !before.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());

        internal static void Hold(IEnumerable<string> names)
        {
            before = held;
            held = new HashSet<string>(names);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host's loop ends after that frame.
        /// </summary>
        public static bool isQuitting;

        public static void Quit() => isQuitting = true;
    }
}
