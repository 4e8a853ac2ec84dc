/* Stands in for the Spine runtime's MeshAttachment (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class MeshAttachment
    {
    }
}
