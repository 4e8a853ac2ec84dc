/*
 * Patrol walk. Each grounded frame it casts a ray ahead on the target layer, and on a hit within
 * range it stores the object and hit point in public fields and finishes with 1. Otherwise it may
 * turn toward a target seen farther behind with nothing on layer 14, 16 or 17 between. It reverses
 * at such layers within 2 units and turns at its patrol limits, then steps along x. Losing ground
 * contact finishes with 0.
 */
using UnityEngine;

/// <summary>
/// 哥布林移动 ai
/// </summary>
public class UnitAIGeBulinMove : UnitAIBase
{
    [HideInInspector]
    public GameObject target;
    /// <summary>
    /// 射线检测的位置
    /// </summary>
    [HideInInspector]
    public Vector3 attackPos;

    private float _moveSpeed;
    [HideInInspector]
    public UnitDirection _direction;
    private Vector3 _moveDistance;
    private Transform _origin;
    private RaycastHit _hit;
    private int _layer;
    private float _distance;
    private Vector3 _startPos;
    /// <summary>
    /// 在两个极限距离找到了目标
    /// </summary>
    private bool _hasTarget;

    /// <summary>
    /// 向右巡逻距离
    /// </summary>
    private float _rightDis;
    /// <summary>
    /// 向左巡逻距离
    /// </summary>
    private float _leftDis;

    public void Init(float speed, Transform origin, float distance, int layer, float rightDis, float leftDis)
    {
        InitController();
        InitAnimation();
        _moveSpeed = speed;
        _origin = origin;
        _distance = distance;
        _layer = layer;
        // Patrol limits are measured from where the origin stands at Init, not at each Active.
        _startPos = _origin.position;
        _hasTarget = false;
        _rightDis = rightDis;
        _leftDis = leftDis;
    }

    public void Active(int direction)
    {
        base.Active();
        PlayAnim(UnitAnimStates.move, true);
        _hasTarget = false;
        // The int is cast directly, so callers pass -1 for Left and 1 for Right.
        _direction = (UnitDirection)direction;
        _animation.transform.eulerAngles = (direction == (int)UnitDirection.Left) ? _rotateLeft : _rotateRight;
    }

    void Update()
    {
        //检测落地
        if (!_controller.isGrounded)
        {
            JobFinished(0);
            return;
        }
        if (Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, _distance, _layer))
        {
            target = _hit.transform.gameObject;
            attackPos = _hit.point;
            _hasTarget = false;
            JobFinished(1);
            return;
        }
        else
        {
            // Only the side behind the unit is scanned. Once a clear target is found, _hasTarget
            // stops both this scan and the patrol limits from turning it until the next Active;
            // the close-range check below can still reverse it.
            if (_hasTarget == false && _direction != UnitDirection.Right)
            {
                if (Physics.Raycast(_origin.position, Vector3.right, out _hit, MaxSearchDistance, _layer))
                {
                    float targetDis = Vector3.Distance(_hit.point, _origin.position);
                    if (!Physics.Raycast(_origin.position, Vector3.right, out _hit, targetDis, 1 << 14 | 1 << 16 | 1 << 17))
                    {
                        _hasTarget = true;
                        _direction = UnitDirection.Right;
                        _animation.transform.eulerAngles = (_direction == UnitDirection.Left) ? _rotateLeft : _rotateRight;
                    }
                }
            }
            else if (_hasTarget == false && _direction != UnitDirection.Left)
            {
                if (Physics.Raycast(_origin.position, Vector3.left, out _hit, MaxSearchDistance, _layer))
                {
                    float targetDis = Vector3.Distance(_hit.point, _origin.position);
                    if (!Physics.Raycast(_origin.position, Vector3.left, out _hit, targetDis, 1 << 14 | 1 << 16 | 1 << 17))
                    {
                        _hasTarget = true;
                        _direction = UnitDirection.Left;
                        _animation.transform.eulerAngles = (_direction == UnitDirection.Left) ? _rotateLeft : _rotateRight;
                    }
                }
            }

            //发射墙体检测，和子弹层检测
            if (Physics.Raycast(_origin.position, Vector3.right * (int)_direction, out _hit, 2f, 1 << 14 | 1 << 16 | 1 << 17))
            {
                // Multiplying by -1 swaps facings because Left and Right are -1 and 1.
                _direction = ((UnitDirection)((int)_direction * -1));
                _animation.transform.eulerAngles = (_direction == UnitDirection.Left) ? _rotateLeft : _rotateRight;
            }
            else if (!_hasTarget)
            {
                if (_direction == UnitDirection.Left)
                {
                    // Starting at x 10 with _leftDis 5, the unit turns Right once x drops below 5;
                    // going right, it turns Left past x 10 + _rightDis.
                    if ((_startPos.x - _origin.transform.position.x) > _leftDis)
                    {
                        _direction = UnitDirection.Right;
                    }
                }
                else if (_direction == UnitDirection.Right)
                {
                    float walked = _origin.position.x - _startPos.x;
                    if (walked > _rightDis)
                    {
                        _direction = UnitDirection.Left;
                    }
                }
                _animation.transform.eulerAngles = (_direction == UnitDirection.Left) ? _rotateLeft : _rotateRight;
            }

        }

        _moveDistance = Vector3.zero;
        // The enum's sign sets the step: Left at speed 3 over a 0.02 s frame moves -0.06 on x.
        _moveDistance.x = (int)_direction * _moveSpeed * Time.deltaTime;
        _controller.Move(_moveDistance);
    }
}
