/* Stands in for the Spine runtime's BoundingBoxAttachment (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class BoundingBoxAttachment
    {
    }
}
