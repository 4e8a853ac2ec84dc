/*
 * Side-facing area attack: every interval it spawns a Timbo bullet aimed one radius to the chosen
 * side. For example, attack x 10 and radius 4 give 14 on the right and 6 on the left.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class DefenseAITimboAttack : DefenseAITargetsAttack {
	protected override bool AimTarget ()
	{
		return true;
	}

	protected override void AttackTarget ()
	{
		var go = AssetPrefabFactory.Instance.GetInvisibleAsset (_modelBullet.PrefabPath);
		
		var vdb = go.GetComponent<ViewTimboBullet> ();
		vdb.Init (_modelBullet);
		vdb.transform.position = _attackPoint.position;

		Vector3 target = _attackPoint.position;

		if (_leftOrRight > 0) {
			target.x += _radius;
		} else {
			target.x -= _radius;
		}

		vdb.SetTarget (_leftOrRight, target, _radius, _height);
		
		go.SetActive (true);
	}
	
	protected override bool CheckTargetAvailable ()
	{
		return true;
	}

	/// <summary>
	/// Left empty, so the component stays enabled, fires every interval and never raises the finish
	/// action.
	/// </summary>
	protected override void JobFinished ()
	{
	}
}
