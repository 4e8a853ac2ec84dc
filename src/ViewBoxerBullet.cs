/*
 * Moves a pooled boxer projectile toward a unit, then damages the unit and knocks it back along
 * the x axis. SetTarget arms it and enables Update, which homes in each frame while the target
 * lives; once the target dies the bullet flies on to the last position it saw. Within one unit of
 * the aim point, OnHitTarget pushes a still-tracked target and raises the attack and repel events.
 * DelayReclaimed then returns the object to the prefab pool a second later.
 */
using UnityEngine;
using System.Collections;
using Core.Asset;
using Core.MVC;

public class ViewBoxerBullet : Core.MVC.View {

	public GameObject ball;
	public ParticleSystem eff;
	GameObject _target;
	ViewUnit _targetView;
	Vector3 _targetPos;
	Transform _myTransform;
	bool isTrack;
	Vector3 _startPos;
	float _distance;

	void Start() {
		_myTransform = transform;
		_startPos = transform.position;
	}

	void Update() {
		// Nothing moves until SetTarget has given a target, and a destroyed target object also
		// leaves the bullet idle.
		if (!_target) {
			return;
		}
		if (!_targetView.isAlive) {
			isTrack = false;
		}
		if (isTrack) {
			_targetPos = _target.transform.position;
		}
		_myTransform.LookAt(_targetPos);
		_myTransform.position = Vector3.MoveTowards(_myTransform.position, _targetPos, ((ModelBullet)_myModel).speed * Time.deltaTime);
		if (Vector3.Distance(_myTransform.position, _targetPos) <= 1.0f) {
			OnHitTarget();
		}
	}

	void OnHitTarget() {
		if (isTrack) {
			Model model = _target.transform.GetComponent<View>().MyModel;
			// With y and z zeroed, Normalize leaves (1,0,0) or (-1,0,0), so the push runs along x
			// only; a target level with the start in x gives a zero vector and no push.
			Vector3 direction = _target.transform.position - _startPos;
			direction.y = 0;
			direction.z = 0;
			direction.Normalize();
			float distance = _distance;
			Vector3 pos = _target.transform.position + direction * distance;
			RaycastHit hit;
			Vector3 pushPos = _target.transform.position;
			pushPos.y ++;
			if (Physics.Raycast(pushPos, direction, out hit, _distance, ((1 << 16) | (1 << 17)))) {
				distance = Vector3.Distance(hit.point, _target.transform.position) - 1;
				pos = _target.transform.position + direction * distance;
				// The ray starts one unit above the target, so the hit distance includes that
				// height. For example, a target at x 10 with a wall hit at x 13 gives sqrt(9+1)-1
				// ≈ 2.16 and pos.x 12.16, which these checks cut to 12, one unit short of the
				// wall.
				if (direction.x == -1) {
					if (pos.x < hit.point.x + 1) {
						pos.x = hit.point.x + 1;
					}
				} else if (direction.x == 1) {
					if (pos.x > hit.point.x - 1) {
						pos.x = hit.point.x - 1;
					}
				}
			}
			_target.transform.position = pos;
			// A zero-damage bullet only repels; the repel event carries the possibly shortened
			// distance and the sign of the push along x.
			if (((ModelBullet)_myModel).damage > 0) {
				NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
			}
			NotifyManager.RaiseEvent(EventTypes.UnitBeRepel, model, distance, (int)direction.x);
		}
		// Reached whether or not the target was still being tracked, so an untracked hit only
		// plays out and is reclaimed.
		StartCoroutine(DelayReclaimed(1.0f));
	}

	/// <summary>
	/// Disabling the component stops Update, so OnHitTarget is not called again while waiting; the
	/// ball and trail are hidden at once.
	/// </summary>
	protected IEnumerator DelayReclaimed(float delayTime) {
		enabled = false;
		ball.SetActive(false);
		eff.Stop();
		yield return new WaitForSeconds(delayTime);
		AssetPrefabFactory.Instance.ReclaimAsset(((ModelBullet)_myModel).PrefabPath, gameObject);
		BeReclaimed();
	}

	/// <summary>
	/// distance is the push length. The start point is taken again here so that the push direction
	/// is measured from where this flight began. The target needs a ViewUnit, because Update reads
	/// its isAlive.
	/// </summary>
	public void SetTarget(GameObject target, float distance) {
		_target = target;
		_distance = distance;
		_targetView = target.GetComponent<ViewUnit>();
		_startPos = transform.position;
		isTrack = true;
		transform.LookAt(_target.transform.position);
		ball.SetActive(true);
		eff.Play();
		enabled = true;
	}
}
