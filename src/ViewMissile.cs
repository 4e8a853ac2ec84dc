/*
 * Missile view. Init shows the body and trail, plays a launch sound and sets a gravity-driven
 * rigidbody velocity from the model's start toward its target. The first collision hides the body
 * and halts it, shakes the battlefield and spawns a pooled explosion. It then raises
 * MissileExplode and returns itself to the pool after 1.5 seconds.
 */
using UnityEngine;
using Core.MVC;
using Core.Asset;

/// <summary>
/// 导弹view
/// </summary>
public class ViewMissile : View
{
    public GameObject theModel;
    public ParticleSystem tailEff;

    private bool _isActive = false;

    public override void Init(Model model)
    {
        base.Init(model);
        _isActive = true;
        theModel.SetActive(true);
        tailEff.Play();
        ManagerAudio.PlayAudio("apple_drop");
        CalculateAngle((_myModel as ModelMissile).InitPos, (_myModel as ModelMissile).TargetPos);
    }

    /// <summary>
    /// 计算发射角度
    /// </summary>
    private void CalculateAngle(Vector3 from, Vector3 to)
    {
        Vector3 temp = to - from;
        float g = -Physics.gravity.y;

        float speed = 30;

        // Tangent of the launch angle from the offset, gravity and the fixed speed of 30; a
        // negative value under the square root gives NaN.
        float tanAngle = (2 * temp.y + g * ((speed * speed - temp.y * g - Mathf.Sqrt((temp.y * g - speed * speed) * (temp.y * g - speed * speed) - g * g * (temp.x * temp.x + temp.y * temp.y))) * 2 / (g * g))) / (2 * temp.x);

        // On NaN the missile is neither placed at the start nor given a velocity.
        if (tanAngle.ToString() == float.NaN.ToString()) return;

        float angle = Mathf.Atan(tanAngle);

        float finalX = Mathf.Cos(angle) * speed;
        float finalY = Mathf.Sin(angle) * speed;

        // A target to the left makes temp.x negative, which flips the tangent and so finalY.
        // Negating the whole vector restores the upward part and points x left.
        Vector3 v = new Vector3(finalX, finalY) * (temp.x < 0 ? -1 : 1);
        transform.position = from;
        rigidbody.velocity = v;
        rigidbody.useGravity = true;
    }

    void OnCollisionEnter(Collision collision)//导弹爆炸
    {
        // The flag lets only the first collision explode.
        if (_isActive)
        {
            _isActive = false;
            MissileExplode();
        }
    }
    /// <summary>
    /// 导弹爆炸
    /// </summary>
    private void MissileExplode()
    {
        theModel.SetActive(false);
        tailEff.Stop();
        rigidbody.useGravity = false;
        rigidbody.velocity = Vector3.zero;
        ManagerBattlefield.Instance.EnableShake();

        string effPath = (_myModel as ModelMissile).EffectPath;
        GameObject effMissileExplode = AssetPrefabFactory.Instance.GetAsset(effPath);
        effMissileExplode.transform.position = transform.position;
        AssetPrefabFactory.Instance.ReclaimAsset(effPath, effMissileExplode, 1);//爆炸特效 1秒后消失
        AssetPrefabFactory.Instance.ReclaimAsset((_myModel as ModelMissile).PrefabPath, this.gameObject, 1.5f);
        NotifyManager.RaiseEvent(EventTypes.MissileExplode, transform.position, _myModel);
        ManagerAudio.PlayAudio("apple_bomb");
    }
}
