/*
 * Walks the unit sideways until it reaches something to attack. Units tagged Cat pick a target
 * once on activation and search again if it is deactivated; they finish when within _distance of
 * the aim point. Other units instead cast a short ray ahead each frame and finish on the first
 * hit. target and attackPos are public for other code to read.
 */
using UnityEngine;

public class UnitAIMove : UnitAIBase {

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
		PlayAnim (UnitAnimStates.move, true);
        if (gameObject.tag == "Cat")
        {
			target = null;
			SearchTarget ();
        }
	}

    void SearchTarget()
    {
		float unitDis = 0f;
		float blockDis = 0f;
		float wallDis = 0f;
		attackPos = Vector3.zero;
		// Three rays along the facing compete. The first hit here sets a candidate, then the
		// RoomWall ray and after it the Obstacle ray may replace it.
		if(Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, MaxSearchDistance, 51200)) {
			blockDis = Vector3.Distance(_hit.point, _origin.position);
		}
		if(blockDis != 0) {
			if(_hit.transform.gameObject.GetComponent<ViewUnit>()) {
			    target = _hit.transform.gameObject;
			}
			else {
				target = _hit.transform.parent.gameObject;
    		}
			attackPos = _hit.point;
		}
		if(Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, MaxSearchDistance, (int)Layers.RoomWall)) {
            unitDis = Vector3.Distance(_hit.point, _origin.position);
		}
		if(unitDis != 0) {
			// The RoomWall hit wins when nothing else was hit, or when the first hit lies more
			// than _distance beyond it. For example, a first hit at 10, a room wall at 4 and a
			// _distance of 3 give 6 > 3, so the wall is chosen.
			if(blockDis - unitDis > _distance || blockDis <= 0) {
				target = _hit.transform.parent.gameObject;
                attackPos = _hit.point;
			}
		}
		if(Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, 200, (int)Layers.Obstacle)) {
			wallDis = Vector3.Distance(_hit.point, _origin.position);
		}
		if(wallDis > 0) {
			if (target != null)
			{
				// An obstacle farther away than the current aim point is ignored; a nearer one
				// becomes the target.
				if (wallDis > Vector3.Distance(attackPos, _origin.position))
				{
					return;
				}
			}
			target = _hit.transform.parent.gameObject;
			attackPos = _hit.point;
		}
        // If no ray hits anything, the target is cleared and attackPos stays zero.
        if (blockDis < 0.00001f && unitDis < 0.00001f && wallDis < 0.00001f)
		{
			target = null;
		}
    }

	void Update () {
		if(!_controller.isGrounded) {
			JobFinished((int)State.Attack);
			return;
		}
        if (gameObject.tag == "Cat")
        {
            if (target != null && !target.activeSelf)
            {
				SearchTarget ();
            }
			if(target != null && Vector3.Distance(_origin.position, attackPos) <= _distance) {
				JobFinished((int)State.Move);
			}
		}
        else if (Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, _distance, _layer))
		{
            if (_hit.transform.gameObject.GetComponent<ViewUnit>())
            {
                target = _hit.transform.gameObject;
            }
            else
            {
                target = _hit.transform.parent.gameObject;
            }
			attackPos = _hit.point;
			JobFinished((int)State.Move);
			return;
		}
		_moveDistance = Vector3.zero;
		_moveDistance.x = (int)_direction * _moveSpeed * Time.deltaTime;
		_controller.Move (_moveDistance);
	}
}
