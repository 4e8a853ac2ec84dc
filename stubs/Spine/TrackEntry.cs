/* Stands in for the Spine runtime's TrackEntry: the animation playing on a track. */
namespace Spine
{
    public class TrackEntry
    {
        public Animation animation;
    }
}
