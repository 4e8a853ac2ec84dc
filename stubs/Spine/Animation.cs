/* Stands in for the Spine runtime's Animation: only its name. */
namespace Spine
{
    public class Animation
    {
        public string name;
    }
}
