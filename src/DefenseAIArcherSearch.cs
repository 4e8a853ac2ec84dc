/*
 * Finds enemies in a sphere around the origin and keeps the one nearest this component's
 * transform. Ties keep the earlier collider because the comparison is strict, and the length guard
 * avoids Aggregate throwing on an empty array.
 */
using UnityEngine;
using System.Linq;
using Core.MVC;
public class DefenseAIArcherSearch : DefenseAISearch{
	private Collider[] _colliders;
	
	protected override bool SearchTarget ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);

		if (_colliders.Length != 0) {

			Collider minCrt = _colliders.Aggregate ((crtMin, next) => {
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
