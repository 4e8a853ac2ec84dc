/*
 * Flies a pooled hailstone at a unit; on arrival it damages the unit and raises an attack-speed
 * reduction. It follows the target while the target lives and otherwise flies on to the last
 * position. Within one unit of that point it shows the hit effect and raises the events only if
 * still tracking. It returns to the pool a second later.
 */
using UnityEngine;
using System.Collections;
using Core.Asset;
using Core.MVC;

public class ViewHailstoneBullet : Core.MVC.View {

	public GameObject ball;
	public ParticleSystem eff;
	public GameObject HitEff;
	Transform _targetTsf;
	ViewUnit _targetView;
	Vector3 _targetPos;
	Transform _myTransform;
	bool isTrack;

	void Start() {
		_myTransform = transform;
	}

	void Update() {
		if (!_targetTsf) {
			return;
		}
		if (!_targetView.isAlive) {
			isTrack = false;
		}
		if (isTrack) {
			_targetPos = _targetTsf.position;
		}
		_myTransform.LookAt(_targetPos);
		_myTransform.position = Vector3.MoveTowards(_myTransform.position, _targetPos, ((ModelBullet)_myModel).speed * Time.deltaTime);
		if (Vector3.Distance(_myTransform.position, _targetPos) <= 1.0f) {
			OnHitTarget();
		}
	}

	void OnHitTarget() {
		HitEff.SetActive(true);
		if (isTrack) {
			Model model = _targetTsf.GetComponent<View>().MyModel;
			NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
			// The bullet model's param1 and param2 are passed unchanged as this event's two
			// arguments.
			NotifyManager.RaiseEvent(EventTypes.UnitSubAttackSpeed, model, ((ModelBullet)_myModel).param1, ((ModelBullet)_myModel).param2);
		}
		StartCoroutine(DelayReclaimed(1.0f));
	}

	protected IEnumerator DelayReclaimed(float delayTime) {
		enabled = false;
		ball.SetActive(false);
		eff.Stop();
		yield return new WaitForSeconds(delayTime);
		HitEff.SetActive(false);
		AssetPrefabFactory.Instance.ReclaimAsset(((ModelBullet)_myModel).PrefabPath, gameObject);
		BeReclaimed();
	}

	/// <summary>
	/// The target needs a ViewUnit for Update's isAlive check; enabling the component starts the
	/// flight.
	/// </summary>
	public void SetTarget(GameObject target) {
		_targetTsf = target.transform;
		_targetView = target.GetComponent<ViewUnit>();
		isTrack = true;
		transform.LookAt(_targetTsf.position);
		ball.SetActive(true);
		eff.Play();
		enabled = true;
	}
}
