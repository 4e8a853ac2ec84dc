/*
 * Declares window animations: enter and quit each take a completion callback, and reset takes
 * none.
 */
using UnityEngine;

internal interface IWindowAnimation
{
    void EnterAnimation(EventDelegate.Callback onComplete);

    void QuitAnimation(EventDelegate.Callback onComplete);

    void ResetAnimation();
}
