/*
 * Sets up the gold and crystal spoils labels against the battlefield record model, passing Crystal
 * for spoilsWater.
 */
using UnityEngine;
using Core.MVC;

public class SpoilsSource : MonoBehaviour
{
    public SpoilsItem spoilsGold;
    public SpoilsItem spoilsWater;

    public void Init()
    {
        spoilsGold.Init(ModelBattlefield.Instance.modelRecord, SourceTypes.Gold);
        spoilsWater.Init(ModelBattlefield.Instance.modelRecord, SourceTypes.Crystal);
    }
}
