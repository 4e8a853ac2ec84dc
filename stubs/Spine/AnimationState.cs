/* Stands in for the Spine runtime's AnimationState: keeps the current entry of each track. */
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Keeps each track's latest entry; unlike Spine, loop is ignored and any name is accepted.
    /// </summary>
    public class AnimationState
    {
        private Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.animation = new Animation();
            entry.animation.name = animationName;
            _tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            _tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }
    }
}
