/*
 * Side-facing area attack: every interval it spawns a fire bullet aimed one radius to the chosen
 * side. For example, attack x 10, radius 4 and side right give a target x of 14.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class DefenseAIArtilleryAttack : DefenseAITargetsAttack {
	protected override bool AimTarget ()
	{
		return true;
	}

	protected override void AttackTarget ()
	{
		var go = AssetPrefabFactory.Instance.GetInvisibleAsset (_modelBullet.PrefabPath);
		
		var vdb = go.GetComponent<ViewFireBullet> ();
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
	/// Left empty, so the component stays enabled, keeps firing every interval and never raises the
	/// finish action.
	/// </summary>
	protected override void JobFinished ()
	{
	}
}
