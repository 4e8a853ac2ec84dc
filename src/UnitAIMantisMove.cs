/*
 * Walks the unit sideways toward the first hit of a 200-unit ray along its facing, and finishes
 * with the Attack state once within _distance of the hit point. Each frame it also casts 6 units
 * upward. Anything found overhead immediately replaces the target and triggers the attack.
 */
using UnityEngine;

public class UnitAIMantisMove : UnitAIBase {

	private float _moveSpeed;
	private UnitDirection _direction;
	private Vector3 _moveDistance;
	private Transform _origin;
	private RaycastHit _hit;
	private int _layer;
	private float _distance;
	[HideInInspector]
    public GameObject target;
	[HideInInspector]
	public Vector3 attackPos;

	public void Init(float speed, Transform origin, float distance, int layer) {
		InitController ();
		InitAnimation ();
		_moveSpeed = speed;
		_origin = origin;
		_distance = distance;
		_layer = layer;
	}

	public void Active(UnitDirection direction) {
		Active ();
		_direction = direction;
		target = null;
		PlayAnim (UnitAnimStates.move, true);
		SearchTarget ();
	}

	void SearchTarget() {
		if(Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, 200, _layer)) {
			// A collider without ViewUnit stands for its parent, and that parent becomes the
			// target.
			target = _hit.transform.GetComponent<ViewUnit>() ? _hit.transform.gameObject : _hit.transform.parent.gameObject;
			attackPos = _hit.point;
		}
	}
	
	void Update () {
		if(!_controller.isGrounded) {
			JobFinished((int)State.Move);
			return;
		}
		if(target != null && Vector3.Distance(_origin.position, attackPos) <= _distance) {
			JobFinished((int)State.Attack);
			return;
		}
		// This runs after the front distance test, so a reachable front target wins over one
		// overhead.
		if(Physics.Raycast(_origin.position, Vector3.up, out _hit, 6f, _layer)) {
			target = _hit.transform.GetComponent<ViewUnit>() ? _hit.transform.gameObject : _hit.transform.parent.gameObject;
			attackPos = _hit.point;
			JobFinished((int)State.Attack);
			return;
		}
		_moveDistance = Vector3.zero;
		_moveDistance.x = (int)_direction * _moveSpeed * Time.deltaTime;
		_controller.Move (_moveDistance);
	}
}
