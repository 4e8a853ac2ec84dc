/*
 * Picks the nearest enemy in the sphere whose slope from this transform, |dy|/|dx|, is at most
 * 0.47. Only targets close to horizontal on either side qualify.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class DefenseAICannonSearch : DefenseAISearch{
	private Collider[] _colliders;
	private List<Collider> _areaColliders;
	private float tanAlpha = 0.47f;
	
	protected override bool SearchTarget ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);
		
		
		_areaColliders = _colliders.Where (item => {
			// dx 0 gives infinity or NaN, which fails the test and drops the collider.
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
