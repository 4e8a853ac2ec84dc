/*
 * Attacks one target like the melee attack, but with a 1.5 second delay, and it hits blocks at the
 * stored attack position rather than through the block's model. Active caches the target's
 * ViewBlock and ViewUnit and the hit point, then strikes at once. CheckTargetAvailable keeps
 * attacking while the target lives and stays within _distance.
 */
using UnityEngine;
using Core.MVC;

public class UnitAIPunchAttack : UnitAIAttack {

	private int _minDemage;
	private int _maxDemage;
	private GameObject _targetObj;
	private ViewBlock _targetBlock;
	private ViewUnit _targetUnit;
	private Vector3 _attackPos;
	private GameObject _attackEff;

	public void Init(float interval, float distance, int minDemage, int maxDemage, string audioName) {
		InitController ();
		InitAnimation ();
		_interval = interval;
		_distance = distance;
		_minDemage = minDemage;
		_maxDemage = maxDemage;
		_audioName = audioName;
		_attackEff = transform.FindChild ("MyAnimal/AttackEffect").gameObject;
		_attackEff.SetActive (false);
	}

	public void Active(GameObject target, Vector3 attackPos, UnitDirection direction) {
		Active ();
		_targetObj = target;
		_targetBlock = target.GetComponent<ViewBlock>();
		_targetUnit = target.GetComponent<ViewUnit> ();
		// Used only for block targets, where it is passed with UnitPunchAttack in place of a
		// model.
		_attackPos = attackPos;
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
			&& ((_targetBlock && _targetBlock.isAlive) || (_targetUnit && _targetUnit.isAlive))
			&& Vector3.Distance (_targetObj.transform.position, transform.position) <= _distance;
	}

	protected override void AttackTarget() {
		_lastAttackTime = Time.time;
		PlayAnim (UnitAnimStates.attack, false);
		_attackEff.SetActive (true);
		Invoke ("DelayAttack", 1.5f);
	}

	void DelayAttack() {
		ManagerAudio.PlayAudio (_audioName);
		if(_targetBlock) {
			// The int overload of Random.Range excludes its upper bound, so the +1 lets _maxDemage
			// itself be rolled.
			NotifyManager.RaiseEvent(EventTypes.UnitPunchAttack, _attackPos, Random.Range(_minDemage, _maxDemage + 1));
        }
        else if (_targetUnit)
        {
			NotifyManager.RaiseEvent(EventTypes.UnitAttackUnit, _targetUnit.MyModel, Random.Range(_minDemage, _maxDemage + 1));
        }
	}

	public override void Disabled () {
		base.Disabled ();
		_attackEff.SetActive (false);
	}
}
