/* Stand-in for UnityEngine.Texture: an image; holds no pixels here. */
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
