/* Stands in for the Spine runtime's Skeleton (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class Skeleton
    {
    }
}
