/*
 * Takes the first collider in physics-query order that has a ViewUnit and for which
 * isSubAttackSpeed is false, not the nearest one.
 */
using UnityEngine;

using Core.MVC;

public class DefenseAIHailstoneSearch : DefenseAISearch{
	private Collider[] _colliders;
	
	protected override bool SearchTarget ()
	{
		_colliders = Physics.OverlapSphere (_origin.position, _radius, _layer);
		
		if (_colliders.Length > 0) {
			
			//去除已经受到减速影响的英雄
			for(int i = 0;i < _colliders.Length; i++)
			{
				ViewUnit vu = _colliders[i].gameObject.transform.GetComponent<ViewUnit> ();
				if (vu == null || vu.isSubAttackSpeed())
				{
					continue;
				}

				target = _colliders[i].gameObject;
				
				return true;
			}
		}
		
		return false;
	}
}
