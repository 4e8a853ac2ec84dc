/*
 * Single-target attack that turns a ballista and a turret toward the target every frame. Once the
 * ballista is aimed, it spawns a homing bullet at the attack point.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class DefenseAIArcherAttack : DefenseAIAttack{
	public Transform turret;
	public Transform ballista;
	private Vector3 ballistaAim;
	private Vector3 turretAim;
	private Quaternion ballistaQuaternion;
	private Quaternion turretQuaternion;
	/// <summary>
	/// Turn rate in degrees per second: 180 for the ballista and 360 for the turret. At 60 fps they
	/// turn at most 3 and 6 degrees per frame.
	/// </summary>
	private float speed = 180;

	protected override bool AimTarget()
	{
		ballistaAim = _tsfTarget.position - ballista.position;
		ballistaAim.z = ballista.position.z - 1;
		ballistaQuaternion = Quaternion.LookRotation(ballistaAim);

		turretAim =_tsfTarget.position - turret.position;
		// Zeroing y keeps the turret turning only around the vertical axis.
		turretAim.y = 0;
		turretQuaternion = Quaternion.LookRotation(turretAim);
		
		ballista.rotation = Quaternion.RotateTowards(ballista.rotation, ballistaQuaternion, speed * Time.deltaTime);
		turret.rotation = Quaternion.RotateTowards(turret.rotation, turretQuaternion, speed * 2 * Time.deltaTime);

		// Ready to fire once the ballista is within 10 degrees of the aim; the turret's angle is
		// not checked.
		if (Quaternion.Angle(ballista.rotation, ballistaQuaternion) < 10) {
			return true;		
		}

		return false;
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
		// Dying or leaving the radius makes the base class end the job and hand control back.
		return _objTarget != null && _objTarget.GetComponent<ViewUnit>().isAlive && Vector3.Distance (_tsfTarget.position, _attackPoint.position) < _radius;
	}
}
