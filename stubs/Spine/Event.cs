/* Stands in for the Spine runtime's Event (named by src/Spine's interfaces; no members used). */
namespace Spine
{
    public class Event
    {
    }
}
