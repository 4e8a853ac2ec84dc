/*
 * Ranged attack. Active stores the target and aim point and attacks at once. The inherited Update
 * repeats the attack each interval while the target is alive and in range, and ends the job with 0
 * otherwise. Each attack fires a pooled bullet from the attack point 1 second after the animation
 * starts.
 */
using UnityEngine;
using Core.Asset;

/// <summary>
/// 飞行攻击  ai
/// </summary>
public class UnitAIFlyAttack : UnitAIAttack
{
    private Transform _attackPoint;
    private ModelBullet _modelBullet;
    //目标信息
    private GameObject _targetObj;
    private ViewBlock _targetBlock;
    private ViewUnit _targetUnit;
    private Vector3 _targetPos;

    /// <summary>
    /// 初始化特殊的 和索敌组件一起
    /// </summary>
    public void Init(Transform attackPoint, ModelBullet modelBullet, float interval, float distance, string audioName)
    {
        InitController();
        InitAnimation();
        _attackPoint = attackPoint;
        _modelBullet = modelBullet;
        _interval = interval;
        _distance = distance;
        _audioName = audioName;
    }

    /// <summary>
    /// 激活
    /// </summary>
    public void Active(GameObject target, Vector3 attackPos)
    {
        base.Active();
        _targetPos = attackPos;
        _targetObj = target;
        // A missing ViewBlock or ViewUnit stays null and fails its check, so a target with neither
        // passes no later validity check.
        _targetBlock = target.GetComponent<ViewBlock>();
        _targetUnit = target.GetComponent<ViewUnit>();
        AttackTarget();
    }
    /// <summary>
    /// 检测目标是否合法
    /// </summary>
    protected override bool CheckTargetAvailable()
    {
        if (_targetObj == null) return false;

        //检查是否为建筑，是否仍存活
        if ((_targetBlock && _targetBlock.isAlive)
            || (_targetUnit && _targetUnit.isAlive))
        {
            if (Vector3.Distance(_targetObj.transform.position, transform.position) <= _distance) return true;
        }
        return false;
    }

    /// <summary>
    /// 攻击目标
    /// </summary>
    protected override void AttackTarget()
    {
        // The interval is counted from the start of the wind-up, not from when the bullet leaves.
        _lastAttackTime = Time.time;
        PlayAnim(UnitAnimStates.attack, false);
        Invoke("DelayFire", 1);
    }

    /// <summary>
    /// 攻击动作后延迟发射子弹
    /// </summary>
    private void DelayFire()
    {
        ManagerAudio.PlayAudio(_audioName);

        //加载子弹
        GameObject prefab = AssetPrefabFactory.Instance.GetAsset(_modelBullet.PrefabPath);
        // The bullet stays inactive until Init and SetTarget have set its model, position and
        // target.
        prefab.SetActive(false);
        ViewUnitBullet bullet = prefab.GetComponent<ViewUnitBullet>();
        bullet.Init(_modelBullet);

        bullet.transform.position = _attackPoint.position;

        bullet.SetTarget(_targetObj.transform, _targetPos);

        prefab.SetActive(true);
    }
}
