/*
 * Draws an arrow from a fixed start point to a movable tip. Init stores the start, puts the head
 * there and shows the object. SetTarget measures from that stored start, so Init must run first;
 * it turns head and shaft toward the new point and stretches the shaft along z.
 */
using UnityEngine;

/// <summary>
/// 魔法箭
/// </summary>
public class MagicArrow : MonoBehaviour
{
    //头
    public Transform arrowHead;
    //箭杆
    public Transform arrowShaft;
    //箭杆贴图
    public Renderer arrowShaftRender1;
    public Renderer arrowShaftRender2;
    //起始位置
    private Vector3 _posFrom;
    //方向差量
    private Vector3 _deltaDirection;
    //方向
    private Quaternion _diretion;
    //箭杆比例
    private Vector3 _shaftScale;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Vector3 pos)
    {
        _posFrom = pos;
        _shaftScale = Vector3.one;

        arrowHead.position = pos;
        arrowShaft.localScale = _shaftScale;

        gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置方向
    /// </summary>
    public void SetTarget(Vector3 pos)
    {
        _deltaDirection = pos - _posFrom;
        // A zero offset gives LookRotation no direction, so the arrow keeps its last pose when the
        // target equals the start.
        if (_deltaDirection == Vector3.zero) return;

        _diretion = Quaternion.LookRotation(_deltaDirection);
        float distance = Vector3.Distance(_posFrom, pos);

        arrowHead.position = pos;
        arrowHead.rotation = _diretion;
        arrowShaft.rotation = _diretion;
        _shaftScale.z = distance;
        arrowShaft.localScale = _shaftScale;
        // Tiling equals the shaft length: a distance of 4 repeats the texture four times instead
        // of stretching it.
        arrowShaftRender1.material.mainTextureScale = new Vector2(distance, 1);
        arrowShaftRender2.material.mainTextureScale = new Vector2(distance, 1);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
