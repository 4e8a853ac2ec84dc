/*
 * Fires bullets at one target while it lives. Active stores the target and aim point and strikes
 * at once. Each strike spawns a bullet at the attack point 0.4 seconds later. Unlike the melee
 * attacks, the availability check only requires the target to be alive and ignores distance.
 */
using UnityEngine;
using Core.Asset;

public class UnitAIRangedAttack : UnitAIAttack {

	private Transform _attackPoint;
	private ModelBullet _modelBullet;
	private GameObject _targetObj;
	private ViewBlock _targetBlock;
	private ViewUnit _targetUnit;
	private Vector3 _targetPos;

	public void Init(Transform attackPoint, ModelBullet modelBullet, float interval, float distance, string audioName) {
		InitController ();
		InitAnimation ();
		_attackPoint = attackPoint;
		_modelBullet = modelBullet;
		_interval = interval;
		_audioName = audioName;
	}

	public void Active(GameObject target, Vector3 attackPos) {
		Active ();
		_targetPos = attackPos;
		_targetObj = target;
		_targetBlock = target.GetComponent<ViewBlock>();
		_targetUnit = target.GetComponent<ViewUnit> ();
		AttackTarget ();
	}

	public override void Update () {
		if(!_controller.isGrounded) {
			JobFinished((int)State.Move);
			return;
		}
		base.Update ();
	}

	protected override bool CheckTargetAvailable() {
		return _targetObj != null
			&& ((_targetBlock && _targetBlock.isAlive) || (_targetUnit && _targetUnit.isAlive));
	}

	protected override void AttackTarget() {
		_lastAttackTime = Time.time;
		PlayAnim (UnitAnimStates.attack, false);
		Invoke ("DelayFire", 0.4f);
	}

	void DelayFire() {
		ManagerAudio.PlayAudio (_audioName);
		GameObject bulletObj = AssetPrefabFactory.Instance.GetAsset (_modelBullet.PrefabPath);
        // The bullet stays inactive while it is initialised, placed and aimed, and is enabled only
        // after SetTarget.
        bulletObj.SetActive(false);
		ViewUnitBullet bullet = bulletObj.GetComponent<ViewUnitBullet>();
	    bullet.Init(_modelBullet);
		bullet.transform.position = _attackPoint.position;
		// The aim follows the target's current x while keeping the y and z of the original hit
		// point.
		_targetPos.x = _targetObj.transform.position.x;
		bullet.SetTarget (_targetObj.transform, _targetPos);
        bulletObj.SetActive(true);
	}
}
