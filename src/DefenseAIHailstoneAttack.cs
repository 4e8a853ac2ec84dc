/*
 * Slowing attack that turns a ballista toward the target. Once within 10 degrees of the aim, it
 * spawns one hailstone bullet aimed at the target per activation.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public class DefenseAIHailstoneAttack : DefenseAIAttack
{
	public Transform ballista;
	private Vector3 ballistaAim;
	private Quaternion ballistaQuaternion;
	/// <summary>
	/// Flipped by each availability check: the first due check fires, and the next finishes and
	/// hands control back. Range and life are not tested.
	/// </summary>
	private bool _Attack;
	private float speed = 180;


	protected override bool AimTarget()
	{
		ballistaAim = _tsfTarget.position - ballista.position;
		ballistaAim.z = ballista.position.z - 1;
		ballistaQuaternion = Quaternion.LookRotation(ballistaAim);
		
		ballista.rotation = Quaternion.RotateTowards(ballista.rotation, ballistaQuaternion, speed * Time.deltaTime);
		
		if (Quaternion.Angle(ballista.rotation, ballistaQuaternion) < 10) {
			return true;		
		}
		
		return false;
	}
	
	protected override void AttackTarget ()
	{
		var go = AssetPrefabFactory.Instance.GetInvisibleAsset (_modelBullet.PrefabPath);
		
		var vhb = go.GetComponent<ViewHailstoneBullet> ();
		vhb.Init (_modelBullet);
		vhb.transform.position = _attackPoint.position;
		
		vhb.SetTarget (_objTarget);
		
		go.SetActive (true);
	}
	
	protected override bool CheckTargetAvailable ()
	{
		return _Attack = !_Attack;
	}
}
