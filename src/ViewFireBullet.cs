/*
 * Flies a pooled flame shot in a straight line along x and damages the units on layer 10 along its
 * path. SetTarget fixes the aim, shortening it at the first wall on layers 16 or 17, and sets
 * three ray origins across the shot's height. Each frame, Update moves the shot and calls
 * OnHitTarget with the distance flown so far, which casts rays from those origins. _struck keeps a
 * unit from being damaged twice. One unit from the aim point the shot stops, and it returns to the
 * pool a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core.Asset;
using Core.MVC;

public class ViewFireBullet : Core.MVC.View {

	public ParticleSystem eff;
	protected Vector3 _targetPos;
	protected Transform _myTransform;
	protected Vector3 _startPos;
	protected Vector3 _endPos;
	protected Vector3 _middlePos;
	protected int _direction;
	protected float _distance;
	protected float _height;
	// The units this flight has struck: each is struck once, whichever ray meets it on any frame.
	protected HashSet<View> _struck = new HashSet<View>();

	void Start() {
		_myTransform = transform;
	}

	void Update() {
		_myTransform.LookAt(_targetPos);
		_myTransform.position = Vector3.MoveTowards(_myTransform.position, _targetPos, ((ModelBullet)_myModel).speed * Time.deltaTime);
		// The distance flown is the aim length minus what is left; for example, _distance 10 with
		// 4 left gives 6.
		float distance = _distance - Vector3.Distance(_myTransform.position, _targetPos);
		OnHitTarget(distance);
		if (Vector3.Distance(_myTransform.position, _targetPos) <= 1.0f) {
			StartCoroutine(DelayReclaimed(1.0f));
		}
	}

	public virtual void OnHitTarget(float distance) {
		// Nothing is checked until the shot has moved forward.
		if (distance <= 0) {
			return;
		}
		// The rays start from the fixed launch origins, not from the moving shot, so each frame
		// covers the whole stretch flown so far. A unit that walks into that stretch later is
		// still struck. _endPos is the low edge, _startPos the high edge and _middlePos the
		// centre.
		RaycastHit[] hits = Physics.RaycastAll(_endPos , Vector3.right * _direction, distance, (1 << 10));		
		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
		}
		hits = Physics.RaycastAll(_startPos , Vector3.right * _direction, distance, (1 << 10));		
		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
		}
		hits = Physics.RaycastAll(_middlePos , Vector3.right * _direction, distance, (1 << 10));		
		for (int i = 0; i < hits.Length; i++) {
			View v = hits[i].transform.gameObject.transform.GetComponent<View>();
			if (v == null || !_struck.Add(v)) {
				continue;
			}
			Model model = hits[i].transform.gameObject.transform.GetComponent<View>().MyModel;
			NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, model, ((ModelBullet)_myModel).damage);
		}
	}

	/// <summary>
	/// Disabling the component stops Update, so no more rays or coroutines start while the effect
	/// fades.
	/// </summary>
	protected IEnumerator DelayReclaimed(float delayTime) {
		enabled = false;
		eff.Stop();
		yield return new WaitForSeconds(delayTime);
		AssetPrefabFactory.Instance.ReclaimAsset(((ModelBullet)_myModel).PrefabPath, gameObject);
		BeReclaimed();
	}

	/// <summary>
	/// direction is the sign along x, since the rays run along Vector3.right times it. A wall on
	/// layers 16 or 17 within distance moves the aim's x to that wall object's position. The length
	/// is then recomputed as the straight distance from the shot to the new aim.
	/// </summary>
	public void SetTarget(int direction, Vector3 targetPos, float distance, float height) {
		_distance = distance;
		_direction = direction;
		_targetPos = targetPos;
		_height = height;
		// Cleared so that a pooled shot can strike the same units again on its next flight.
		_struck.Clear();
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.right * _direction, out hit, _distance, ((1 << 16) | (1 << 17)))) {
			_targetPos.x = hit.transform.position.x;
			_distance = Vector3.Distance(transform.position, _targetPos);
		}
		transform.LookAt(targetPos);
		eff.Play();
		enabled = true;
		// The origins are fixed at the launch position: the middle, and half the height above and
		// below it.
		_startPos = transform.position;
		_startPos.y += _height / 2;
		_endPos = transform.position;
		_endPos.y -= _height / 2;
		_middlePos = transform.position;
	}
}
