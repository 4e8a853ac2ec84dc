/* Stands in for spine-unity's SkeletonAnimation: the animation state of a skeleton (nothing is drawn). */
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public float timeScale = 1f;

    private Spine.AnimationState _state;

    public Spine.AnimationState state
    {
        get
        {
            if (_state == null)
            {
                _state = new Spine.AnimationState();
            }
            return _state;
        }
    }
}
