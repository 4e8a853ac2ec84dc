/*
 * Knock-back blast that acts on every listed target at once. Each target is pushed along x away
 * from the tower and gets its own damage event. The list is then cleared and one sound plays.
 */
using System;
using UnityEngine;
using Core.Asset;
using Core.MVC;
			
public class DefenseAIBombAttack : DefenseAITargetsAttack {
	
	protected override bool AimTarget ()
	{
		return true;
	}
	
	protected override void AttackTarget ()
	{
		foreach(var enemy in  _objTargets)
		{
			RaycastHit hit;
			Model model = enemy.transform.GetComponent<View> ().MyModel;
			
			Vector3 dir = enemy.transform.position - transform.position;
			dir.y = 0;
			dir.z = 0;
			dir.Normalize();

			float dis = _radius;

			if (Physics.Raycast(enemy.transform.position, dir, out hit, _radius, 0x00030000)) {
				dis = Mathf.Min(_radius, hit.distance + Vector3.Distance(enemy.transform.position, transform.position));
			}

			// Push equals the reach minus the current distance, where the reach, measured from the
			// tower, is the radius or the first blocking hit behind the enemy if that is nearer.
			// Radius 5 and an enemy 2 away give a 3-unit push; a hit 1.5 behind it gives 1.5, so
			// the enemy is moved up to the obstacle.
			dis -= Vector3.Distance(enemy.transform.position, transform.position);

			if ( dis > 0) {
				enemy.transform.position = enemy.transform.position + dir * dis;
			}

			NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, _modelBullet.damage);
		}
		// Active stores the list reference rather than a copy, so this also empties the caller's
		// list.
		_objTargets.Clear();

		ManagerAudio.PlayAudio("apple_bomb");
	}

	protected override bool CheckTargetAvailable ()
	{
		return true;
	}

	protected override void JobFinished ()
	{
		// Unlike the side-facing attacks, this disables itself and raises the finish callback
		// after each blast.
		base.JobFinished ();
	}
}
