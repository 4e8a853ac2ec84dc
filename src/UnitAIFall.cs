/*
 * Plays the looping drop clip and a sound when activated. While enabled, it checks each frame and
 * finishes with 1 once the controller is grounded.
 */
using UnityEngine;

/// <summary>
/// 单位自由下落 ai
/// </summary>
public class UnitAIFall : UnitAIBase
{
    private string _audioName;

    public void Init(string audioName)
    {
        InitController();
        InitAnimation();
        _audioName = audioName;
    }

    public override void Active()
    {
        base.Active();
        PlayAnim(UnitAnimStates.drop, true);
        ManagerAudio.PlayAudio(_audioName);
    }


    void Update()
    {
        if (_controller.isGrounded)
        {
            JobFinished(1);
        }

    }
}
