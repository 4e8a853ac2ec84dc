using System.Collections.Generic;

namespace Spine {
	public interface Timeline {
		/// <param name="lastTime">May be less than zero on the first frame of an animation.</param> 
		/// <param name="firedEvents">May be null.</param>
		void Apply (Skeleton skeleton, float lastTime, float time, List<Spine.Event> firedEvents, float alpha);
	}
}
