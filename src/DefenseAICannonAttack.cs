/*
 * Single-target cannon that turns its main gun and turret toward the target. It fires a bullet
 * with a shot sound once the gun is within 5 degrees. It stops when the target dies, leaves the
 * radius or leaves the cone.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class DefenseAICannonAttack : DefenseAIAttack{
	public Transform mainGun;
	public Transform turret;
	
	private Vector3 gunAim;
	private Vector3 turretAim;
	private Quaternion gunQuaternion;
	private Quaternion turretQuaternion;
	private float speed = 180;
	
	protected override bool AimTarget()
	{
		
		gunAim = _tsfTarget.position - mainGun.position;
		gunQuaternion = Quaternion.LookRotation(gunAim);
		
		// The turret aim is measured from the main gun's position and has y zeroed, so the turret
		// only turns around the vertical axis.
		turretAim =_tsfTarget.position - mainGun.position;
		turretAim.y = 0;
		turretQuaternion = Quaternion.LookRotation(turretAim);
		
		mainGun.rotation = Quaternion.RotateTowards(mainGun.rotation, gunQuaternion, speed * Time.deltaTime);
		turret.rotation = Quaternion.RotateTowards(turret.rotation, turretQuaternion, speed * 2 * Time.deltaTime);
		
		if (Quaternion.Angle(mainGun.rotation, gunQuaternion) < 5) {
			return true;		
		}
		
		return false;
	}
	
	
	protected override void AttackTarget ()
	{
		var go = AssetPrefabFactory.Instance.GetAsset (_modelBullet.PrefabPath);
		
		var vdb = go.GetComponent<ViewDefenseBullet> ();
		vdb.Init (_modelBullet);
		vdb.transform.position = _attackPoint.position;
		
		vdb.SetTarget (_objTarget);

		ManagerAudio.PlayAudio("cat_shooting_01");
	}
	
	protected override bool CheckTargetAvailable ()
	{
		// Uses the same 0.47 slope limit as the search. dx 4 and dy 1.5 give 0.375, which stays
		// valid; dy 2 gives 0.5 and ends the attack.
		bool isAvailable = Mathf.Abs(_tsfTarget.position.y - _attackPoint.position.y) / Mathf.Abs(_tsfTarget.position.x - _attackPoint.position.x) <= 0.47f;
		return _objTarget != null && _objTarget.GetComponent<ViewUnit>().isAlive 
			&& Vector3.Distance (_tsfTarget.position, _attackPoint.position) < _radius && isAvailable;
	}
}
