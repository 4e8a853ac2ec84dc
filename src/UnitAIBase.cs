/*
 * Base for single-job unit behaviours. Active enables the component so its Update runs, and
 * JobFinished disables it again and passes an int result to the one callback set with
 * AddFinishAction. Subclasses fetch their CharacterController and SkeletonAnimation lazily through
 * the Init helpers, and they play clips by enum name.
 */
using System;
using UnityEngine;

//单位AI类，用于战斗场景中的SDO进行基础行为
public class UnitAIBase : MonoBehaviour
{
    //动画
    protected enum UnitAnimStates
    {
        drop,    //	0
        move,    //	1
        attack,  //	2
        die,     //  3
        win,     //  4
        idle,    //  5
    }
    //任务结束时的状态
    public enum State
    {
        Search = -1,
        Move = 0,
        Attack = 1
    }
    //方向
    public enum UnitDirection
    {
        Left = -1,
        Right = 1
    }
    /// <summary>
    /// Only one callback is kept; a second AddFinishAction replaces the first.
    /// </summary>
    protected Action<int> _finishAction;
    protected CharacterController _controller;
    protected Rigidbody _body;
    protected SkeletonAnimation _animation;
    private bool _stop;

    private float _minWallDistance = 2;//最小墙距
    private float _maxSearchDistance = 200;//最大屏幕宽度

    protected Vector3 _rotateLeft = new Vector3(0, 180, 0);
    protected Vector3 _rotateRight = Vector3.zero;

    //初始化
    protected void InitController()
    {
        if (_controller == null)
        {
            _controller = GetComponent<CharacterController>();
        }
    }
    protected void InitAnimation()
    {
        if (_animation == null)
        {
            _animation = GetComponentInChildren<SkeletonAnimation>();
        }
    }

    //添加任务完成事件
    public void AddFinishAction(Action<int> action)
    {
        _finishAction = action;
    }

    public virtual void Active()
    {
        enabled = true;

    }
    public virtual void Disabled()
    {
        enabled = false;
    }
    public bool IsActive()
    {
        return enabled;
    }
    /// <summary>
    /// 最短墙距
    /// </summary>
    public float WallDistanceMin
    {
        get { return _minWallDistance; }
    }
    /// <summary>
    /// 最大搜索距离
    /// </summary>
    public float MaxSearchDistance { get { return _maxSearchDistance; } }

    /// <summary>
    /// 完成这个任务
    /// </summary>
    protected virtual void JobFinished(int state)
    {
        // Disabling comes before the callback, so a callback that re-activates this same component
        // leaves it enabled.
        Disabled();
        if (_finishAction != null)
        {
            _finishAction(state);
        }
    }
    /// <summary>
    /// 是否被停止
    /// </summary>
    public bool BeStop
    {
        get { return _stop; }
        set { _stop = value; }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    protected void PlayAnim(UnitAnimStates state, bool isLoop)
    {
        // The clip name is the enum member's name, so UnitAnimStates.move plays "move".
        string animName = state.ToString();
        // A looping request for the clip already on track 0 returns early, so repeated calls do
        // not restart the loop from its first frame.
        if (isLoop
            && _animation.state.GetCurrent(0) != null
            && _animation.state.GetCurrent(0).animation.name.Equals(animName))
        {
            return;
        }
        _animation.state.SetAnimation(0, animName, isLoop);
    }
}
