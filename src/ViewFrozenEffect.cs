/*
 * Frozen effect on a block. Init starts the particles and the timer. Update stops them once the
 * duration passes or the parent block is dead, and 0.5 seconds later the object returns to the
 * pool. With a null parent, only the timer ends it.
 */
using UnityEngine;
using Core.MVC;
using Core.Asset;

/// <summary>
/// 冰冻特效
/// </summary>
public class ViewFrozenEffect : View
{
    public ParticleSystem eff;

    private string _perfab;
    private float _startTime;
    private float _lastTime;
    private ViewBlock _parent;

    public void Init(float lasttime, string perfab, ViewBlock parent)
    {
        _perfab = perfab;
        eff.Play();
        this.enabled = true;
        _startTime = Time.time;
        _lastTime = lasttime;
        _parent = parent;
    }

    void Update()
    {
        if (this.enabled)
        {
            if (Time.time - _startTime > _lastTime || (_parent && !_parent.isAlive))
            {
                // Disabling here stops Update, so stopping and removal are scheduled once.
                this.enabled = false;
                eff.Stop();
                Invoke("BeRemoved", 0.5f);
            }
        }
    }

    protected void BeRemoved()
    {
        AssetPrefabFactory.Instance.ReclaimAsset(_perfab, gameObject);
        BeReclaimed();
    }
}
