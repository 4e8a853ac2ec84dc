/*
 * Adds to the building view a core of type ViewTargetsDefens.
 */
using UnityEngine;
using Core.MVC;

public class ViewTargetsDefense : ViewBuilding {

	public ViewTargetsDefens theCore;
}
