/*
 * Moves the unit in a straight line toward the nearest object found on activation, and stops
 * within one unit of a point _range above it. The search runs only in Active. If nothing is found,
 * the move vector stays zero and the unit stands still.
 */
using UnityEngine;
using System.Linq;

public class UnitAISearchTarget : UnitAIBase {

	public GameObject target;
	public Vector3 attackPos;
	private Vector3 _moveDistance;
	private float _range;
	private Transform _origin;
	private float _moveSpeed;
	private Collider[] _colliders;
	private int _layer;

	public void Init(Transform origin, float range, float speed, int layer) {
		InitController ();
		InitAnimation ();
		_moveSpeed = speed;
		_origin = origin;
		_range = range;
		_layer = layer;
	}

	public override void Active ()
	{
		base.Active ();
		target = null;
		_moveDistance = Vector3.zero;
		PlayAnim (UnitAnimStates.move, true);
		SearchTarget ();
	}

	void SearchTarget() {
		_colliders = Physics.OverlapSphere (_origin.position, MaxSearchDistance, _layer);
		if(_colliders.Length != 0) {
			// Aggregate keeps whichever collider is closer to this unit's own transform, not to
			// _origin.
			Collider nearest = _colliders.Aggregate(( crtMin,next) => Vector3.Distance(next.transform.position, transform.position) < Vector3.Distance(crtMin.transform.position, transform.position) ? next : crtMin);
			target = nearest.GetComponent<ViewUnit>() ? nearest.gameObject : nearest.gameObject.transform.parent.gameObject;
			attackPos = target.transform.position;
			attackPos.y += _range;
			_moveDistance = attackPos - _origin.position;
			// The vector is normalised so that _moveSpeed alone sets the speed, and the direction
			// stays fixed until the next Active.
			_moveDistance.Normalize ();
		}
	}

	void Update () {
		_controller.Move (_moveDistance * _moveSpeed * Time.deltaTime);
		if(target != null && Vector3.Distance(_origin.position, attackPos) <= 1f) {
			JobFinished((int)State.Move);
		}
	}
}
