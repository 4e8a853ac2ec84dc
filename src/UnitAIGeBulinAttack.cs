/*
 * Melee attack on a ViewUnit target. Active strikes at once, and the inherited Update repeats
 * while the target is alive. Each blow plays the attack clip, then 0.667 seconds later plays a
 * sound and raises UnitBeAttacked with random damage.
 */
using UnityEngine;
using Core.MVC;

/// <summary>
/// 哥布林攻击  ai
/// </summary>
public class UnitAIGeBulinAttack : UnitAIAttack
{
    //最小伤害
    private int _minDemage;
    //最大伤害
    private int _maxDemage;
    //目标信息
    private GameObject _targetObj;
    private ViewUnit _targetView;

    public void Init(float interval, float distance, int minDemage, int maxDemage, string audioName)
    {
        InitController();
        InitAnimation();
        _interval = interval;
        _minDemage = minDemage;
        _maxDemage = maxDemage;
        _audioName = audioName;
    }

    /// <summary>
    /// 激活
    /// </summary>
    public void Active(GameObject target, Vector3 attackPos, UnitDirection direction)
    {
        base.Active();
        _targetObj = target;
        _targetView = target.GetComponent<ViewUnit>();
        AttackTarget();

    }
    /// <summary>
    /// 重写more
    /// </summary>
    public override void Update()
    {
        // Leaving the ground ends the job with 0 before any attack check.
        if (!_controller.isGrounded)
        {
            JobFinished(0);
            return;
        }
        // The base Update runs only while grounded, so an airborne unit neither attacks nor ends a
        // slowed attack speed.
        base.Update();
    }
    /// <summary>
    /// 检测目标是否合法
    /// </summary>
    protected override bool CheckTargetAvailable()
    {
        if (_targetObj == null) return false;
        if (_targetView.isAlive) return true;
        return false;
    }

    /// <summary>
    /// 攻击目标
    /// </summary>
    protected override void AttackTarget()
    {
        //重置时间
        _lastAttackTime = Time.time;
        PlayAnim(UnitAnimStates.attack, false);
        Invoke("DelayAttack", 0.667f);
    }
    /// <summary>
    /// 延迟攻击
    /// </summary>
    private void DelayAttack()
    {
        ManagerAudio.PlayAudio(_audioName);
        // Integer Random.Range excludes its upper bound, hence the +1: minimum 3 and maximum 5
        // yield 3, 4 or 5.
        NotifyManager.RaiseEvent(EventTypes.UnitBeAttacked, _targetView.MyModel, Random.Range(_minDemage, _maxDemage + 1));
    }

    public override void Disabled()
    {
        base.Disabled();
    }
}
