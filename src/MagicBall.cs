/*
 * A projectile that Move launches at a set velocity. It reports the damage fixed in Init against
 * the model of whatever trigger it enters. After the lifetime, a scheduled Disappear halts it and
 * stops its particles but leaves the object active.
 */
using UnityEngine;
using Core.MVC;

/// <summary>
/// 魔法球
/// </summary>
public class MagicBall : MonoBehaviour
{
    public ParticleSystem particle;
    private int _demage;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int demage)
    {
        _demage = demage;
        gameObject.SetActive(false);
        transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 开始飞行
    /// </summary>
    public void Move(Vector3 velocity, float lifeTime)
    {
        gameObject.SetActive(true);
        rigidbody.velocity = velocity;
        Invoke("Disappear", lifeTime);
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    public void OnTriggerEnter(Collider other) //碰撞进入
    {
        NotifyManager.RaiseEvent(EventTypes.MagicAttack, other.transform.parent.GetComponent<View>().MyModel, _demage);
    }

    /// <summary>
    /// 消失
    /// </summary>
    public void Disappear()
    {
        rigidbody.velocity = Vector3.zero;
        particle.Stop();
    }
}
