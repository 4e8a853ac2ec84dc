/*
 * Walks the unit left at twice its configured speed until its origin is within 1 unit of the
 * target on x. It finishes with 0 there after switching to idle, or with 1 as soon as it leaves
 * the ground.
 */
using UnityEngine;

/// <summary>
/// 单位逃跑 ai
/// </summary>
public class UnitAIFlee : UnitAIBase
{
    private Vector3 targetPos;
    private float _moveSpeed;
    private UnitDirection _direction;
    private Vector3 _moveDistance;
    private Transform _origin;

    public void Init(float speed, Transform origin)
    {
        InitController();
        InitAnimation();
        _moveSpeed = speed;
        _origin = origin;
    }

    public void Active(Vector3 pos)
    {
        base.Active();
        _direction = UnitDirection.Left;
        targetPos = pos;
        _animation.transform.eulerAngles = (_direction == UnitDirection.Left) ? _rotateLeft : _rotateRight;
        // The stored speed itself is doubled, so each further Active call doubles it again.
        _moveSpeed = _moveSpeed * 2;
        PlayAnim(UnitAnimStates.move, true);
    }

    void Update()
    {
        //检测落地
        if (!_controller.isGrounded)
        {
            JobFinished(1);
            return;
        }
        if (Mathf.Abs(_origin.position.x - targetPos.x) < 1f)
        {
            PlayAnim(UnitAnimStates.idle, true);
            JobFinished(0);
            return;
        }
        _moveDistance = Vector3.zero;
        _moveDistance.x = (int)_direction * _moveSpeed * Time.deltaTime;
        _controller.Move(_moveDistance);
    }
}
