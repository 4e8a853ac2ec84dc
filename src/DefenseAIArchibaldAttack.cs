/*
 * Single-target attack with no turning: AimTarget is always true. Every interval it spawns a
 * bullet at the attack point aimed at the target, until the target dies or leaves the radius.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class DefenseAIArchibaldAttack : DefenseAIAttack
{

	protected override bool AimTarget ()
	{
		return true;
	}

	protected override void AttackTarget ()
	{
		var go = AssetPrefabFactory.Instance.GetInvisibleAsset (_modelBullet.PrefabPath);

		var vdb = go.GetComponent<ViewDefenseBullet> ();
		vdb.Init (_modelBullet);
		vdb.transform.position = _attackPoint.position;

		vdb.SetTarget (_objTarget);

		go.SetActive (true);
	}

	protected override bool CheckTargetAvailable ()
	{
		return _objTarget != null 
			&& _objTarget.GetComponent<ViewUnit>().isAlive 
			&& Vector3.Distance (_tsfTarget.position, _attackPoint.position) < _radius;
	}
}
