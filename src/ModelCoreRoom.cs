/*
 * Core room whose loot follows its life. After each hit, the gold and water left are cut to max
 * times crtLife over maxLife, and the difference is raised as SpoilsChange.
 */
using AssemblyCSharp;
using UnityEngine;

public class ModelCoreRoom : ModelBlock {
    int _spoilsGoldMax;
    int _spoilsGoldLeft;

    int _spoilsWaterMax;
    int _spoilsWaterLeft;

    public void InitSpoils(int initGold, int initWater)
    {
        _spoilsGoldLeft = _spoilsGoldMax = initGold;
        _spoilsWaterLeft = _spoilsWaterMax = initWater;
    }

    public override void GetAttack(int demage)
    {
        base.GetAttack(demage);
        // Example: max gold 300000, maxLife 1000 and life falling to 750 leave 225000, so
        // lostGolds is 75000.
        int lostGolds = _spoilsGoldLeft - (int)((float)(_spoilsGoldMax * crtLife) / maxLife);
        int lostWater = _spoilsWaterLeft - (int)((float)(_spoilsWaterMax * crtLife) / maxLife);

        RaiseEvent(EventTypes.SpoilsChange, lostGolds, lostWater);

        _spoilsGoldLeft -= lostGolds;
        _spoilsWaterLeft -= lostWater;
    }

    public override void Collapse()
    {
        if (_isExist)
        {
            base.Collapse();
            // A collapse raises all remaining loot at once without lowering the counts.
            RaiseEvent(EventTypes.SpoilsChange, _spoilsGoldLeft, _spoilsWaterLeft);
        }
    }
}
