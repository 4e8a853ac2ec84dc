/*
 * Defense building built from TemplateDefense data at level 0.
 */
using UnityEngine;
using Core.CSV;
using Core.MVC;

public class ModelDefense : ModelBuilding {
	public ModelDefense() {
	}

	public virtual void Init(string paramID, int gridX, int gridY) {
		var data = CSVManager.GetInstance().GetData<TemplateDefense>(paramID);
        
		base.Init(gridX, gridY, BuildingTypes.Defense);

		// The Defense type given to base.Init makes theCore a ModelCoreDefense, so the cast below
		// succeeds.
		InitBlockData(data, 0);
        (theCore as ModelCoreDefense).InitDefense(data.attackInterval, data.seekRadius, data.bulletID, data.shape, data.height);
    }
}
