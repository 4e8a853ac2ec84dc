/*
 * Lists inventory events, of which UseInventory is the only member.
 */
using UnityEngine;

internal enum InventoryEvents
{
	UseInventory
}
