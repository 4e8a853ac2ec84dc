/*
 * Bullet view. Init copies damage, speed and prefab path from the model, and SetTarget aims the
 * bullet, resets the struck-wall list, shows it and enables Update. Each frame it moves toward the
 * aim point and damages each wall it passes once. On arrival it damages a living target, hides,
 * and returns to the pool after 1 second.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Core.MVC;
using Core.Asset;

/// <summary>
/// 子弹view
/// </summary>
public class ViewUnitBullet : Core.MVC.View
{
    #region public properties
    /// <summary>
    /// 子弹
    /// </summary>
    public GameObject ball;
    /// <summary>
    /// 尾部特效
    /// </summary>
    public ParticleSystem eff;
    #endregion

    #region private properties
    /// <summary>
    /// 子弹的目标位置
    /// </summary>
    private Transform _tsfTarget;
    /// <summary>
    /// 本身的transform
    /// </summary>
    private Transform _myTransform;
    /// <summary>
    /// 目标位置
    /// </summary>
    private Vector3 _posTarget;
    /// <summary>
    /// 墙体碰撞信息
    /// </summary>
    private RaycastHit _hitWall;
    /// <summary>
    /// 已经打击的墙体 （防止一次发射，枪击多次）
    /// </summary>
    private List<Collider> _colliderHurted;
    /// <summary>
    /// 飞行速度
    /// </summary>
    private float _speed;
    /// <summary>
    /// 伤害
    /// </summary>
    private int _demage;
    /// <summary>
    /// 预设体路径
    /// </summary>
    private string _prefabPath;
    /// <summary>
    /// 墙体打击特效路径
    /// </summary>
    private string _effName;
    #endregion

    #region MonoBehaviour methods
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        _myTransform = this.transform;
    }

    /// <summary>
    /// 每帧调用
    /// </summary>
    void Update()
    {
        // A missing or destroyed target transform turns the frame into a no-op.
        if (!_tsfTarget) return;
        // MoveTowards never overshoots, so the 0.1 arrival check is reached even at high speed.
        _myTransform.position = Vector3.MoveTowards(_myTransform.position, _posTarget, _speed * Time.deltaTime);
        if (Vector3.Distance(_myTransform.position, _posTarget) <= 0.1f)
        {
            this.OnHitTarget();
            return;
        }

        // The 1-unit ray follows the facing set by LookAt toward the target transform, which can
        // differ from the path to the aim point. The list keeps each wall collider to one hit per
        // shot.
        if (Physics.Raycast(_myTransform.position, _myTransform.forward, out _hitWall, 1, 1 << 16) && !_colliderHurted.Contains(_hitWall.collider))//if hit the wall
        {
            _colliderHurted.Add(_hitWall.collider);
            //hit wall
            Model blockModel = _hitWall.collider.transform.parent.GetComponent<View>().MyModel;
            NotifyManager.RaiseEvent(EventTypes.UnitAttack, blockModel, _demage);
            //effect
            GameObject eff = AssetPrefabFactory.Instance.GetAsset(_effName);
            eff.transform.position = _hitWall.point;
            eff.transform.eulerAngles = _myTransform.eulerAngles;
            AssetPrefabFactory.Instance.ReclaimAsset(_effName, eff, 1);
        }
    }
    #endregion

    #region public methods
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init(Model model)
    {
        base.Init(model);
        _demage = (_myModel as ModelBullet).damage;
        _prefabPath = (_myModel as ModelBullet).PrefabPath;
        _speed = (_myModel as ModelBullet).speed;
        _effName = "Bullet/Prefab/BulletCrossWall";
    }
    /// <summary>
    /// 子弹击中目标
    /// </summary>
    private void OnHitTarget()
    {
        // A block is tested first, then a unit. A dead or absent target takes no damage, but the
        // bullet is still reclaimed.
        ViewBlock viewBlock = _tsfTarget.GetComponent<ViewBlock>();
        ViewUnit viewUnit = _tsfTarget.GetComponent<ViewUnit>();
        if (viewBlock && viewBlock.isAlive)//如果击中的是block
        {
            Model modelBlock = viewBlock.MyModel;
            // Blocks receive UnitAttack and units receive UnitAttackUnit.
            NotifyManager.RaiseEvent(EventTypes.UnitAttack, modelBlock, _demage);//目标扣血
        }
        else if (viewUnit && viewUnit.isAlive)//如果击中的是unit单位
        {
            NotifyManager.RaiseEvent(EventTypes.UnitAttackUnit, viewUnit.MyModel, _demage);
        }
        StartCoroutine(DelayReclaimed(1f));
    }
    /// <summary>
    /// 延迟回收子弹
    /// </summary>
    protected IEnumerator DelayReclaimed(float delayTime)
    {
        // Disabling stops Update at once, so the arrival is not handled again while the coroutine
        // waits.
        this.enabled = false;
        ball.SetActive(false);
        eff.Stop();
        yield return new WaitForSeconds(delayTime);
        AssetPrefabFactory.Instance.ReclaimAsset(_prefabPath, gameObject);
        BeReclaimed();
    }
    /// <summary>
    /// 设置目标、发射
    /// </summary>
    public void SetTarget(Transform tsf, Vector3 targetPos)
    {
        _tsfTarget = tsf;
        _posTarget = targetPos;
        transform.LookAt(_tsfTarget.position);
        // A fresh list per shot lets the same wall be struck again by a later shot from a pooled
        // bullet.
        _colliderHurted = new List<Collider>();
        ball.SetActive(true);
        eff.Play();
        this.enabled = true;
    }
    #endregion
}
