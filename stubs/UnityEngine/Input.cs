/* Stand-in for UnityEngine.Input: values the host or a test sets (mouse, touches, keys). */
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        private static readonly Dictionary<KeyCode, int> _downFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }
        public static List<Touch> touches { get; } = new List<Touch>();
        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // A key set down is held until set up; GetKeyDown is true during the frame after it went down.
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
            {
                _downFrame.Remove(key);
            }
            else if (!_downFrame.ContainsKey(key))
            {
                _downFrame[key] = Engine._frame + 1;
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return _downFrame.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _downFrame.TryGetValue(key, out int frame) && frame == Engine._frame;
        }

        internal static void Reset()
        {
            _downFrame.Clear();
            touches.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
