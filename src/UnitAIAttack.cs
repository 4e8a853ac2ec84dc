using UnityEngine;

/// <summary>
/// 单位攻击 AI 抽象类
/// </summary>
public abstract class UnitAIAttack : UnitAIBase
{
    /// <summary>
    /// 最后一次攻击时间
    /// </summary>
    protected float _lastAttackTime;
    /// <summary>
    /// 攻击间隔
    /// </summary>
    protected float _interval;
    /// <summary>
    /// 音效名称
    /// </summary>
    protected string _audioName;
    /// <summary>
    /// 攻击距离
    /// </summary>
    protected float _distance;

    #region 改变攻击速度
    private bool _subAttackSpeed;
    private float _subStartTime;
    private float _subContinueTime;
    private float _subValue;

    public void SubAttackSpeed(float percent, float time)
    {
        if (_subAttackSpeed) return;

        _subStartTime = Time.time;
        _subAttackSpeed = true;
        _subContinueTime = time;
        _subValue = _interval * percent;
        _animation.timeScale = 1 - percent;
    }

    #endregion
    /// <summary>
    /// 检查目标是否合法
    /// </summary>
    protected abstract bool CheckTargetAvailable();
    /// <summary>
    /// 攻击目标
    /// </summary>
    protected abstract void AttackTarget();


    /// <summary>
    /// The interval, with any slowing, has run out since the last attack began.
    /// </summary>
    private bool IntervalOver
    {
        get { return Time.time - _lastAttackTime > _interval + _subValue; }
    }

    public virtual void Update()
    {
        //攻击间隔cd时间到
        if (IntervalOver)
        {
            if (CheckTargetAvailable())
            {
                AttackTarget();
            }
            else // 如果没有找到攻击目标
            {
                // 任务结束
                JobFinished(0);
            }
        }

        if (_subAttackSpeed && Time.time - _subStartTime > _subContinueTime)
        {
            _subAttackSpeed = false;
            _subValue = 0;
            _animation.timeScale = 1;
        }
    }


    /// <summary>
    /// A blow or shot still being readied is dropped when the attack is stopped or its unit goes;
    /// one that is due as the attack ends its own job still lands.
    /// </summary>
    void OnDisable()
    {
        if (!IntervalOver)
        {
            CancelInvoke();
        }
    }

    public bool IsSubAttackSpeed
    {
        get { return _subAttackSpeed; }
    }

}
