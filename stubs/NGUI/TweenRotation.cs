/* Stands in for NGUI's TweenRotation: tweens the local Euler angles (0 to 360 makes a full turn). */
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
