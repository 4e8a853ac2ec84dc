/*
 * Finishes with 1 on the first frame the controller is grounded, with no animation or sound.
 */
using UnityEngine;

/// <summary>
/// 哥布林自由下落 ai
/// </summary>
public class UnitAIGebulinFall : UnitAIBase
{
    public void Init()
    {
        InitController();
    }

  

    void Update()
    {
        if (_controller.isGrounded)
        {
            JobFinished(1);
        }
    }
}
