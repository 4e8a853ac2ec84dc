/*
 * Sets up the gold and crystal displays against the battlefield record model, passing Crystal for
 * the item named selfWater.
 */
using UnityEngine;
using Core.MVC;

public class SelfSource : MonoBehaviour
{
    public SelfItem selfGold;
    public SelfItem selfWater;

    public void Init()
    {
        selfGold.Init(ModelBattlefield.Instance.modelRecord, SourceTypes.Gold);
        selfWater.Init(ModelBattlefield.Instance.modelRecord, SourceTypes.Crystal);
    }
}
