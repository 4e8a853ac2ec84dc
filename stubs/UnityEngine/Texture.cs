/* Stand-in for UnityEngine.Texture: an image; holds no pixels here. */
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
