/*
 * On activation plays the death sound and places a pooled death effect at the unit. It hands the
 * effect back to the pool with a delay of 5 and does not end its job itself.
 */
using UnityEngine;
using Core.Asset;

/// <summary>
/// 单位消失 ai
/// </summary>
public class UnitAIDie : UnitAIBase
{
    private string _audioName;
    private string _effName;

    public void Init(string activeAudioName)
    {
        InitAnimation();
        _audioName = activeAudioName;
        _effName = "Military/Prefab/DeathEff";
    }

    public void SetDieAuido(string audioName)
    {
        _audioName = audioName;
    }

    public override void Active()
    {
        base.Active();
        ManagerAudio.PlayAudio(_audioName);
        GameObject eff = AssetPrefabFactory.Instance.GetAsset(_effName);
        eff.transform.position = transform.position;
        AssetPrefabFactory.Instance.ReclaimAsset(_effName, eff, 5);
    }
}
