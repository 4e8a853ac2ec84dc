/*
 * Base for multi-target attacks. Active stores the list and the side. Each frame, once aimed and
 * past the interval, it attacks, resets the timer and calls JobFinished, which subclasses may
 * replace.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Asset;
using Core.MVC;

public abstract class DefenseAITargetsAttack : DefenseAIBase{
	protected ModelBullet _modelBullet;
	protected Transform _attackPoint;

	protected List<GameObject> _objTargets;
	protected Transform _tsfTarget;
	
	protected float _radius;
	protected float _height;

	private float _lastTime;
	private float _interval;

	public int _leftOrRight;

	protected DefenseAITargetsAttack(){}

	protected abstract bool AimTarget();
	protected abstract void AttackTarget();
	protected abstract bool CheckTargetAvailable();

	public void Init(Transform attackPoint, ModelBullet modelBullet, float radius, float interval, float height) {

		_attackPoint = attackPoint;
		_modelBullet = modelBullet;
		_radius = radius;
		_interval = interval;
		_height = height;
	}

	public void Active(List<GameObject> targets, int left) {
		Active ();
		// The list reference is kept, not copied, so later changes to it by its owner show here.
		_objTargets = targets;
		// On an empty list, _tsfTarget keeps whatever it held before.
		if (targets.Count > 0) {
			_tsfTarget = targets [0].transform;
		}
		_leftOrRight = left;
	}

	private void Update() {
		// There is no game-state check here, and nothing happens while CheckTargetAvailable is
		// false.
		if (AimTarget () && Time.time - _lastTime > _interval) {
			if (CheckTargetAvailable ()) {
		           AttackTarget ();
				   _lastTime = Time.time;
				   JobFinished();
		        }
		}
	}
}
