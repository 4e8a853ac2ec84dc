/*
 * Adds to the building view a bomb block core, which ViewBombRoom initialises.
 */
using UnityEngine;
using Core.MVC;

public class ViewBombDefense : ViewBuilding {

	public ViewBombBlock theCore;
}
