/*
 * Initialises the block and its core from the model's core data, without wiring any AI.
 */
using UnityEngine;
using Core.MVC;

public class ViewAbstacle :ViewDefense
{
	public override void Init (Model model)
	{
		base.Init (model);
		theCore.Init ((model as ModelDefense).theCore);
	}
}
