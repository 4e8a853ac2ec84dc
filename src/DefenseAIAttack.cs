/*
 * Base for single-target attacks. Once switched on with a target, it aims every frame. When it is
 * aimed and the interval has passed, it fires if the target is still valid and otherwise finishes.
 */
using UnityEngine;
using Core.Asset;
using Core.MVC;

public abstract class DefenseAIAttack : DefenseAIBase{
	protected ModelBullet _modelBullet;
	protected Transform _attackPoint;

	protected GameObject _objTarget;
	protected Transform _tsfTarget;
	
	protected float _radius;

	private float _lastTime;
	private float _interval;

	protected DefenseAIAttack(){}

	protected abstract bool AimTarget();
	protected abstract void AttackTarget();
	protected abstract bool CheckTargetAvailable();

	public void Init(Transform attackPoint, ModelBullet modelBullet, float radius, float interval) {

		_attackPoint = attackPoint;
		_modelBullet = modelBullet;
		_radius = radius;
		_interval = interval;
	}

	/// <summary>
	/// crtTarget must be non-null; its transform is cached for the aim and range checks.
	/// </summary>
	public void Active(GameObject crtTarget) {
		Active ();
		_objTarget = crtTarget;
		_tsfTarget = crtTarget.transform;
	}

	private void Update() {
		if (ManagerBattlefield.Instance.GetState == GameState.GS_Game_Play) {
			// AimTarget runs every frame so turrets keep turning, but the interval is only tested
			// once aimed. Nothing happens outside the play state.
			if (AimTarget () && Time.time - _lastTime > _interval) {
				if (CheckTargetAvailable ()) {
					AttackTarget ();
					_lastTime = Time.time;
				} else {
					JobFinished ();
				}
			}
		}
	}
}
