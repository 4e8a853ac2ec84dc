/* Stands in for the Spine runtime's RegionAttachment (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class RegionAttachment
    {
    }
}
