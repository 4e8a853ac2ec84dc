/*
 * Assigns shop item IDs: ShopItem_Diamond is 50000 and ShopItem_Yuanbing is 60000.
 */
using UnityEngine;

public enum ShopItemID
{
	ShopItem_Diamond = 50000,
    ShopItem_Yuanbing = 60000,
}
