// Stands in for the Unity engine: the keyboard. A key the player presses (EngineLoop.PressKey) is down for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        BackQuote = 96,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        // True during the frame the key went down.
        public static bool GetKeyDown(KeyCode key)
        {
            return sDown.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            sDown.Add(key);
        }

        internal static void EndFrame()
        {
            sDown.Clear();
        }
    }
}
