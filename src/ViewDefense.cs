/*
 * Adds to the building view a defense core, which the tower subclasses initialise.
 */
using UnityEngine;
using Core.MVC;

public class ViewDefense : ViewBuilding {

	public ViewCoreDefense theCore;
}
