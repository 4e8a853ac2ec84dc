/*
 * Picks the nearest enemy inside a sideways cone on either side of this transform. A collider
 * qualifies when |dy|/|dx| is at most tanAlpha.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DefenseAIBoxerSearch : DefenseAISearch
{
	private Collider[] _colliders;
	private List<Collider> _areaColliders;
	private float tanAlpha = 1.2f;
	
	protected override bool SearchTarget ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);
		
		_areaColliders = _colliders.Where (item => {
			// Example: dx 2 and dy 2 give 1.0, which passes. dx 0 divides to infinity or NaN, both
			// of which fail, so enemies straight above or below are dropped.
			return Mathf.Abs(item.transform.position.y - transform.position.y) / Mathf.Abs(item.transform.position.x - transform.position.x) <= tanAlpha;
			}).ToList ();

		if (_areaColliders.Count != 0) {
				
				Collider minCrt = _areaColliders.Aggregate ((crtMin, next) => {
						return Vector3.Distance(next.transform.position, transform.position) < 
								Vector3.Distance(crtMin.transform.position, transform.position) 
										? next : crtMin;
				});

				target = minCrt.gameObject;

				return true;
		}
		
		return false;
	}
}
