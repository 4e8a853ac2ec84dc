/* Stands in for the Spine runtime's AtlasPage (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class AtlasPage
    {
    }
}
