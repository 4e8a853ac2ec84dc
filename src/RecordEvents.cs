/*
 * Lists change events for spoils and own gold and crystal totals.
 */
using UnityEngine;

internal enum RecordEvents
{
    SpoilsGoldChange,
    SpoilsCrystalChange,
    SelfGoldChange,
    SelfCrystalChange
}
