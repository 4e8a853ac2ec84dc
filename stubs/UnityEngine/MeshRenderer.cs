/* Stand-in for UnityEngine.MeshRenderer: a Renderer for meshes. */
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
