/* Stand-in for UnityEngine.Screen: the size of the (imaginary) screen, settable by the host or a test. */
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}
