/*
 * Lists block events: GetAttack, BeDestory, Collapse and BeFrozen, numbered 0 to 3.
 */
using UnityEngine;

internal enum BlockEvents {
	GetAttack,
	BeDestory,
	Collapse,
	BeFrozen
}
