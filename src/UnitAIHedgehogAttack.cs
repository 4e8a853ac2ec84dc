/*
 * Attacks up to two targets at once: slot 0 holds the one ahead and slot 1 the one overhead.
 * Active copies the targets and strikes at once. Each strike plays the animation, replays the
 * effect and, 0.8 seconds later, plays audio and raises one damage event per filled slot. Update
 * hands off to JobFinished with Move while the unit is airborne.
 */
using UnityEngine;
using Core.MVC;

public class UnitAIHedgehogAttack : UnitAIAttack {

	private int _minDemage;
	private int _maxDemage;
	private GameObject[] _targetObj;
	private GameObject _attackEffLeft;
	private bool _upTarget;

	public void Init(float interval, float distance, int minDemage, int maxDemage, string audioName) {
		InitController ();
		InitAnimation ();
		_interval = interval;
		_minDemage = minDemage;
		_maxDemage = maxDemage;
		_audioName = audioName;
		_attackEffLeft = transform.FindChild ("MyAnimal/AttackEffect_Left").gameObject;
		_distance = distance;
		_attackEffLeft.SetActive (false);
		_targetObj = new GameObject[2];
	}

	public void Active(GameObject[] target, UnitDirection direction) {
		Active ();
		// Clears slots left over from the previous activation. Because targets are copied by
		// index, target may hold at most two entries.
		System.Array.Clear (_targetObj, 0, _targetObj.Length);
		for (int i = 0; i < target.Length; i++)
		{
			if(target[i] == null)
				continue;
            _targetObj[i] = target[i];
		}
        // A filled slot 1 marks an overhead target, which CheckTargetAvailable treats as decisive.
        _upTarget = _targetObj[1] != null;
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
		// An overhead block that has died ends the attack even if the front target still lives.
		if(_upTarget && _targetObj[1].GetComponent<ViewBlock>() && !_targetObj[1].GetComponent<ViewBlock>().isAlive) return false;
		bool anyAlive = false;
		for (int i = 0; i < _targetObj.Length; i++)
		{
			if(_targetObj[i] == null || anyAlive)
				continue;
			if(_targetObj[i].GetComponent<ViewBlock>())
            {
                anyAlive = _targetObj[i].GetComponent<ViewBlock>().isAlive;
            }
            else if (_targetObj[i].GetComponent<ViewUnit>())
            {
                anyAlive = _targetObj[i].GetComponent<ViewUnit>().isAlive;
            }
		}
		return anyAlive;
	}

	protected override void AttackTarget() {
		_lastAttackTime = Time.time;
		PlayAnim (UnitAnimStates.attack, false);
		_attackEffLeft.SetActive (false);
		// Turning the effect off and then on makes it restart, even if it is still active from the
		// last strike.
		_attackEffLeft.SetActive (true);
		// DelayAttack is invoked by name, so the method must keep that name.
		Invoke ("DelayAttack", 0.8f);
	}

	void DelayAttack() {
		ManagerAudio.PlayAudio (_audioName);
		for (int i = 0; i < _targetObj.Length; i++)
		{
			if(_targetObj[i] == null)
				continue;
			if(_targetObj[i].GetComponent<ViewBlock>()) {
				// The int overload of Random.Range excludes its upper bound, hence the +1: min 2
				// and max 4 yield 2, 3 or 4.
				NotifyManager.RaiseEvent(EventTypes.UnitAttack, _targetObj[i].GetComponent<ViewBlock>().MyModel, Random.Range(_minDemage, _maxDemage + 1));
            }
            else if (_targetObj[i].GetComponent<ViewUnit>())
            {
				NotifyManager.RaiseEvent(EventTypes.UnitAttackUnit, _targetObj[i].GetComponent<ViewUnit>().MyModel, Random.Range(_minDemage, _maxDemage + 1));
            }
		}
	}

	public override void Disabled () {
		base.Disabled ();
		_attackEffLeft.SetActive (false);
	}
}
