/* Stand-in for UnityEngine.Touch: one finger on the screen, set by the host or a test through Input.touches. */
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
