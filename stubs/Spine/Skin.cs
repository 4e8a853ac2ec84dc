/* Stands in for the Spine runtime's Skin (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class Skin
    {
    }
}
