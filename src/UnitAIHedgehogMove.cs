/*
 * Walks the unit sideways toward the first thing a ray along its facing hits. Within _distance of
 * that hit point it looks for a second target overhead, then finishes with the Attack state.
 * target and attackPos are public so other code can read the pair: slot 0 is the front target and
 * slot 1 the overhead one.
 */
using UnityEngine;

public class UnitAIHedgehogMove : UnitAIBase {

	private float _moveSpeed;
	private UnitDirection _direction;
	private Vector3 _moveDistance;
	private Transform _origin;
	private RaycastHit _hit;
	private int _layer;
	private float _distance;
	[HideInInspector]
	public GameObject[] target;
	[HideInInspector]
	public Vector3 attackPos;

	public void Init(float speed, Transform origin, float distance, int layer) {
		InitController ();
		InitAnimation ();
		_moveSpeed = speed;
		_origin = origin;
		_distance = distance;
		_layer = layer;
		target = new GameObject[2];
	}

	public void Active(UnitDirection direction) {
		Active ();
		_direction = direction;
		target[0] = null;
		target[1] = null;
		PlayAnim (UnitAnimStates.move, true);
		SearchTarget ();
	}

	void SearchTarget() {
		// The direction's integer value scales Vector3.right, so its sign sets which way the ray
		// goes.
		if(Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, MaxSearchDistance, _layer)) {
			if(_hit.transform.gameObject.GetComponent<ViewUnit>()) {
			    target[0] = _hit.transform.gameObject;
			}
			else {
				// A collider without ViewUnit stands for its parent object, and that parent
				// becomes the target.
				target[0] = _hit.transform.parent.gameObject;
			}
			attackPos = _hit.point;
		}
	}

	void Update () {
		if(!_controller.isGrounded) {
			JobFinished((int)State.Move);
			return;
		}
		if(target[0] != null && Vector3.Distance(_origin.position, attackPos) <= _distance) {
			// Casts straight up first. Only on a miss does it try a longer ray tilted 30 degrees
			// toward the facing side.
			if(Physics.Raycast(_origin.position, Vector3.up, out _hit, 5f, _layer)) {
				if(_hit.transform.gameObject.GetComponent<ViewUnit>()) {
				    target[1] = _hit.transform.gameObject;
                }
                else
                {
                    target[1] = _hit.transform.parent.gameObject;
                }
			}
			else {
				Quaternion rotation = Quaternion.AngleAxis (30f, Vector3.back * (int)_direction);
				Vector3 direction = rotation * Vector3.up;
				if(Physics.Raycast(_origin.position, direction, out _hit, 8f, _layer)) {
					if(_hit.transform.gameObject.GetComponent<ViewUnit>()) {
					    target[1] = _hit.transform.gameObject;
					}
					else {
						target[1] = _hit.transform.parent.gameObject;
					}
				}
			}
			// Finishes with Attack whether or not an overhead target was found.
			JobFinished((int)State.Attack);
			return;
		}
		_moveDistance = Vector3.zero;
		_moveDistance.x = (int)_direction * _moveSpeed * Time.deltaTime;
		_controller.Move (_moveDistance);
	}
}
