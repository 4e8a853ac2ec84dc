/*
 * Plays the death sound, then either the idle clip when the unit is knocked away or the die clip.
 * When knocked away, Update moves the controller at a fixed (7, 19, 17) units per second for as
 * long as it stays enabled. It never calls JobFinished.
 */
using UnityEngine;

/// <summary>
/// 单位 哥布林 死亡  ai
/// </summary>
public class UnitAIGeBulinDie : UnitAIBase
{
    private string _audioName;

    public void Init(string activeAudioName)
    {
        InitController();
        InitAnimation();
        _audioName = activeAudioName;
    }

    private bool _bKilling;//判定类型

    public void Active(bool bKilling)
    {
        base.Active();
        _bKilling = bKilling;
        ManagerAudio.PlayAudio(_audioName);
        if (bKilling) //被击飞
        {
            PlayAnim(UnitAnimStates.idle, false);
        }
        else
        {
            PlayAnim(UnitAnimStates.die, false);
        }
    }

    void Update()
    {
        if (_bKilling)
        {
            Vector3 pos = Vector3.zero;
            pos.z = (8.5f) * Time.deltaTime * 2;
            pos.x = (3.5f) * Time.deltaTime * 2;
            pos.y = (9.5f) * Time.deltaTime * 2;

            _controller.Move(pos);
        }
    }
}
