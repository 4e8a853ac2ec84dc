/*
 * Pairs a grid item's kind with its model; GridItemType lists the five kinds.
 */
using UnityEngine;
using Core.MVC;
public struct GridItemInfo
{
    public GridItemType type;
    public Model ItemModel;
}

public enum GridItemType
{ 
    Defense,
    CastleCore,
    CastleWall,
    CastleGround,
    Worrior
}
