/* Stands in for the Spine runtime's SkinnedMeshAttachment (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class SkinnedMeshAttachment
    {
    }
}
