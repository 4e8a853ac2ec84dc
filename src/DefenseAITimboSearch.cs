/*
 * Collects every enemy in the sphere on one side of this transform whose slope |dy|/|dx| is at
 * most 1.73, and replaces the targets list with them. Both searches return true even when nothing
 * qualifies, so the search finishes every interval.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DefenseAITimboSearch : DefenseAITargetsSearch{
	private Collider[] _colliders;
	private List<Collider> _areaColliders;
	private float tanAlpha = 1.73f;
	
	protected override bool SearchTargetR ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);
		
		_areaColliders = _colliders.Where (item => {
			// Example: dx 3 and dy 4 give about 1.33, which passes on the right. dx 0 fails on
			// both sides, because the slope is infinite or NaN and neither strict x test holds.
			return Mathf.Abs(item.transform.position.y - transform.position.y) / Mathf.Abs(item.transform.position.x - transform.position.x) <= tanAlpha
				&&  item.transform.position.x > transform.position.x;
		}).ToList ();

		// Cleared after the query, so an empty result leaves an empty list rather than old
		// targets.
		targets.Clear();

		if (_areaColliders.Count != 0) {
		  for(int i = 0; i < _areaColliders.Count; i++)
		  {
			targets.Add(_areaColliders[i].gameObject);
		  }
		}
		
		return true;
	}

	protected override bool SearchTargetL ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);
		
		_areaColliders = _colliders.Where (item => {
			return Mathf.Abs(item.transform.position.y - transform.position.y) / Mathf.Abs(item.transform.position.x - transform.position.x) <= tanAlpha
				&&  item.transform.position.x < transform.position.x;
		}).ToList ();

		targets.Clear();

		if (_areaColliders.Count != 0) {
		  for(int i = 0; i < _areaColliders.Count; i++)
		  {
			   targets.Add(_areaColliders[i].gameObject);
		  }
	    }

		return true;
	}
}
