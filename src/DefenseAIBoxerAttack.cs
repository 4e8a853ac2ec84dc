/*
 * Single-target attack that turns a ballista, an axis and a turret toward the target. When aimed,
 * it fires one boxer bullet per activation unless something on the blocking mask lies between the
 * attack point and the target.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;
using System;

public class DefenseAIBoxerAttack : DefenseAIAttack{
	public Transform turret;
	public Transform axis;
	public Transform ballista;
	public Transform basePos;
	private Vector3 ballistaAim;
	private Vector3 axisAim;
	private Vector3 turretAim;
	private Quaternion ballistaQuaternion;
	private Quaternion axisQuaternion;
	private Quaternion turretQuaternion;
	/// <summary>
	/// Degrees per second: 180 for the ballista and axis, 360 for the turret.
	/// </summary>
	private float speed = 180;
	
	/// <summary>
	/// Flipped by every availability check, so the first due check fires and the next one ends the
	/// job.
	/// </summary>
	private bool _Attack;

	protected override bool AimTarget()
	{
		ballistaAim = _tsfTarget.position - ballista.position;
		ballistaAim.z = ballista.position.z - 1;
		ballistaQuaternion = Quaternion.LookRotation(ballistaAim);
		
		axisAim =_tsfTarget.position - axis.position;
		axisAim.z = axis.position.z - 1;
		axisQuaternion = Quaternion.LookRotation(axisAim);

		turretAim =_tsfTarget.position - turret.position;
		turretAim.y = 0;
		turretQuaternion = Quaternion.LookRotation(turretAim);
		
		ballista.rotation = Quaternion.RotateTowards(ballista.rotation, ballistaQuaternion, speed * Time.deltaTime);
		axis.rotation = Quaternion.RotateTowards(axis.rotation, axisQuaternion, speed * Time.deltaTime);
		turret.rotation = Quaternion.RotateTowards(turret.rotation, turretQuaternion, speed * 2 * Time.deltaTime);
		
		if (Quaternion.Angle(ballista.rotation, ballistaQuaternion) < 10) {
			return true;		
		}
		
		return false;
	}
	
	protected override void AttackTarget ()
	{
		Vector3 dir = _objTarget.transform.position - _attackPoint.position;
		dir.y = 0;
		dir.z = 0;
		// Only x survives, so the blocking check runs along a horizontal line toward the target's
		// side.
		dir.Normalize();

		RaycastHit hit;
		// A hit within the target distance cancels the shot. The caller still resets the interval
		// timer, so the next attempt waits a full interval.
		if (Physics.Raycast (_attackPoint.position, dir, out hit, Vector3.Distance(_objTarget.transform.position, _attackPoint.position), 0x00030000)) {
			return;
		}

		var go = AssetPrefabFactory.Instance.GetInvisibleAsset (_modelBullet.PrefabPath);

		var vbb = go.GetComponent<ViewBoxerBullet> ();
		vbb.Init (_modelBullet);
		vbb.transform.position = _attackPoint.position;
		
		vbb.SetTarget (_objTarget , _radius);
		
		go.SetActive (true);
	}
	
	protected override bool CheckTargetAvailable ()
	{
		// Trace: false becomes true and fires; true becomes false and finishes, returning to the
		// search; the next activation flips it back to true. Range and life are not tested.
		return _Attack = !_Attack;
	}
}
