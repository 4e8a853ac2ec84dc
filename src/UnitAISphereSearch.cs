/*
 * Finds and approaches a target for the unit. SphereSearch looks within _radius of the attack
 * point for the nearest collider whose parent is not behind an Obstacle, and turns to face it.
 * Failing that, SearchTarget chooses a walking direction from rays to both sides, may pull the
 * unit back from a close wall, and picks a target along that direction. Update searches again
 * while there is no active target, finishes with Attack once a target is within _radius, and
 * otherwise walks.
 */
using UnityEngine;

public class UnitAISphereSearch : UnitAIBase {

	[HideInInspector]
    public GameObject target;
	[HideInInspector]
	public Vector3 attackPos;
	private Collider[] _colliders;
	private Transform _origin;
	private Transform _attackPos;
	private int _layer;
	private float _radius;
	private float _moveSpeed;
	private UnitDirection _direction;
	private Vector3 _moveDistance;
	private RaycastHit _hit;

	public void Init(float speed, Transform origin, Transform attackPos, float radius, int layer) {
		_origin = origin;
		_attackPos = attackPos;
		_radius = radius;
		_layer = layer;
		_moveSpeed = speed;
		InitAnimation ();
		InitController ();
	}

	public void Active(int state) {
		Active ();
		// The unit starts facing left; SearchTarget may change this.
		_direction = UnitDirection.Left;
		SearchTarget ();
	    PlayAnim (UnitAnimStates.move, true);
	}

	bool SphereSearch () {
		target = null;
		_colliders = Physics.OverlapSphere (_attackPos.position, _radius, 1 << 14);
		if(_colliders.Length != 0) {
			// Starting at _radius means only parents nearer than the radius can be chosen.
			float distance = _radius;
			for (int i = 0; i < _colliders.Length; i++)
			{
				float dis = Vector3.Distance(_attackPos.position, _colliders[i].gameObject.transform.parent.gameObject.transform.position);
				// An Obstacle-layer ray toward the parent, as long as the distance to it, rules
				// out candidates behind a wall.
				bool isWall = Physics.Raycast(_attackPos.position, 
				                              _colliders[i].gameObject.transform.parent.gameObject.transform.position - _attackPos.position, out _hit, dis, (int)Layers.Obstacle);
				if(!isWall && dis < distance) {
					distance = dis;
					target = _colliders[i].gameObject.transform.parent.gameObject;
					attackPos = target.transform.position;
				}
			}
			if(target != null) {
				// Faces Right when the target lies to the right of the attack point.
				_direction = _attackPos.position.x - target.transform.position.x < 0 ? UnitDirection.Right : UnitDirection.Left;
				_animation.transform.eulerAngles = _direction == UnitDirection.Left ? _rotateLeft : _rotateRight;
				return true;
			}
		}
		return false;
	}

	bool SearchTarget() {
		if(SphereSearch()) {
			return true;
		}
		float wallDis1 = MaxSearchDistance;
		float wallDis2 = MaxSearchDistance;
		bool isWall1 = false;
		bool isWall2 = false;
		if(Physics.Raycast(_attackPos.position, Vector3.left, out _hit, MaxSearchDistance, _layer)) {
			wallDis1 = Vector3.Distance(_attackPos.position, _hit.point);
			if(_hit.transform.gameObject.layer == LayerMask.NameToLayer(Layers.Obstacle.ToString())) {
				isWall1 = true;
			}
            else
            {
                // When the first hit is not an Obstacle, a second ray no longer than that distance
                // looks for an Obstacle in front of it. If one is found, its distance is used
                // instead.
                if (Physics.Raycast(_attackPos.position, Vector3.left, out _hit, wallDis1, (int)Layers.Obstacle))
                {
                    wallDis1 = Vector3.Distance(_attackPos.position, _hit.point);
                    isWall1 = true;
                }
            }
		}
		if(Physics.Raycast(_attackPos.position, Vector3.right, out _hit, MaxSearchDistance, _layer)) {
			wallDis2 = Vector3.Distance(_attackPos.position, _hit.point);
			if(_hit.transform.gameObject.layer == LayerMask.NameToLayer(Layers.Obstacle.ToString())) {
				isWall2 = true;
			} 
            else
            {
                if (Physics.Raycast(_attackPos.position, Vector3.right, out _hit, wallDis2, (int)Layers.Obstacle))
                {
                    wallDis2 = Vector3.Distance(_attackPos.position, _hit.point);
                    isWall2 = true;
                }
            }
		}
		// With walls on both sides or on neither, the unit heads toward the nearer hit: left at 5
		// and right at 9 gives Left. With a wall on one side only, it heads away from the wall if
		// the other side hit something, and toward the wall otherwise.
		if((isWall1 && isWall2) || !isWall1 && !isWall2)
		{
			_direction = wallDis1 < wallDis2 ? UnitDirection.Left : UnitDirection.Right;
		}
		else if((isWall1 && !isWall2 && wallDis2!= MaxSearchDistance) || (!isWall1 && isWall2 && wallDis1 == MaxSearchDistance))
		{
			_direction = UnitDirection.Right;
		}
		else if((!isWall1 && isWall2 && wallDis1 != MaxSearchDistance) || (isWall1 && !isWall2 && wallDis2 == MaxSearchDistance))
		{
			_direction = UnitDirection.Left;
		}
		// A DefensMilitary hit on the side opposite the chosen direction, within that side's wall
		// distance, turns the unit toward it.
		if(_direction != UnitDirection.Right && Physics.Raycast (_attackPos.position, Vector3.right, out _hit, wallDis2, (int)Layers.DefensMilitary))
		{
			_direction = UnitDirection.Right;
		}
		else if(_direction != UnitDirection.Left && Physics.Raycast (_attackPos.position, Vector3.left, out _hit, wallDis1, (int)Layers.DefensMilitary))
		{
			_direction = UnitDirection.Left;
		}
		// If something in this mask lies ahead within WallDistanceMin, the unit's x is shifted to
		// WallDistanceMin short of the hit point.
		if(Physics.Raycast(_attackPos.position, Vector3.right * (int)_direction, out _hit, WallDistanceMin, 196608)) {
			Vector3 position = transform.position;
			Vector3 wallPos = _hit.point - Vector3.right * (int)_direction * WallDistanceMin;
			position.x = wallPos.x;
			transform.position = position;
		}
		_animation.transform.eulerAngles = _direction == UnitDirection.Left ? _rotateLeft : _rotateRight;

		float unitDis = 0f;
		float blockDis = 0f;
		float wallDis = 0f;
		attackPos = Vector3.zero;
		// From here the target choice matches UnitAIMove, with _radius in place of _distance. The
		// first hit is a candidate; a RoomWall hit replaces it when nothing else was hit or when
		// it lies more than _radius nearer; and a nearer Obstacle hit replaces either.
		if(Physics.Raycast(_attackPos.position, Vector3.right * (int)_direction, out _hit, MaxSearchDistance, 51200)) {
			blockDis = Vector3.Distance(_hit.point, _attackPos.position);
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
		if(Physics.Raycast(_attackPos.position, Vector3.right * (int)_direction, out _hit, MaxSearchDistance, (int)Layers.RoomWall)) {
            unitDis = Vector3.Distance(_hit.point, _attackPos.position);
		}
		if(unitDis != 0) {
			if(blockDis - unitDis > _radius || blockDis <= 0) {
				target = _hit.transform.parent.gameObject;
                attackPos = _hit.point;
			}
		}
		if(Physics.Raycast(_attackPos.position, Vector3.right * (int)_direction, out _hit, MaxSearchDistance, (int)Layers.Obstacle)) {
			wallDis = Vector3.Distance(_hit.point, _attackPos.position);
		}
		if(wallDis > 0) {
			if (target != null) {
				if (wallDis > Vector3.Distance(attackPos, _attackPos.position)) {
					// Returns true early, keeping the current target, when the obstacle is farther
					// away than it.
					return true;
				}
			}
			target = _hit.transform.parent.gameObject;
			attackPos = _hit.point;
		}
		if(blockDis < 0.00001f && unitDis < 0.00001f && wallDis < 0.00001f) {
			target = null;
			return false;
		}
		return true;
	}

	void Update () {
		if(!_controller.isGrounded) {
			JobFinished((int)State.Move);
			return;
		}
		// While there is no target, SearchTarget runs every frame, so it may also turn and shift
		// the unit each frame.
		if(target == null || (target != null && !target.activeSelf)) {
			SearchTarget();
		}
		// Measured to the target's transform rather than to attackPos.
		if(target != null && Vector3.Distance(_attackPos.position, target.transform.position) <= _radius) {
			JobFinished((int)State.Attack);
			return;
		}
		// Runs every frame, so a target entering the radius interrupts the walk.
		if(SphereSearch()) {
			JobFinished((int)State.Attack);
			return;
		}
		_moveDistance = Vector3.zero;
		_moveDistance.x = (int)_direction * _moveSpeed * Time.deltaTime;
		_controller.Move (_moveDistance);
	}
}
