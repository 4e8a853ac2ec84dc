/*
 * Declares an empty panel whose behavior comes entirely from UIPanelBase.
 */
using UnityEngine;
using Core.MVC;

public class UIPanelLevel : UIPanelBase {
	
}
