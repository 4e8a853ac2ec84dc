/*
 * Runs the row of chosen attack units and the row of missiles on the battle UI. Init empties the
 * unit slots, listens for inventory-use events and fills one missile slot for each missile table
 * row. AddItem, DeleteItem and BtnClick keep itemDic, which maps each chosen id to a slot, with
 * filled slots packed from the front. BtnClick acts on the battlefield state: during selection a
 * click removes the unit, and during play it broadcasts the new attack id and may offer a stored
 * item or open the shop. GameStart must run after selection, because it rebuilds itemDic from slot
 * positions and then adds every missile slot.
 */
using UnityEngine;
using Core.MVC;
using System;
using System.Collections.Generic;
using Core.CSV;

public class AttackItemTable : UIView
{
    /// <summary>
    /// itemList slots show itemDic entries from index 0 upward. missileList is filled by table
    /// enumeration order, so it needs at least as many slots as the missile table has rows.
    /// </summary>
    public AttackItem[] itemList;
    public AttackItem[] missileList;

    /// <summary>
    /// Maps attack id to the slot showing it; during selection its Count equals the number of
    /// filled leading slots.
    /// </summary>
    Dictionary<int, AttackItem> itemDic;

    /// <summary>
    /// Set from outside with SetRemoveItemFun and told of every id dropped from the table.
    /// </summary>
    private Action<int> _removeItem;

    public override void Init(Model model)
    {
        base.Init(model);

        // Reused on a repeated Init, so entries from an earlier battle do not carry over.
        if (itemDic == null)
            itemDic = new Dictionary<int, AttackItem>();
        else
            itemDic.Clear();

        // Only the unit slots are reset here; the missile slots are overwritten by AddMissile
        // below.
        for (int i = 0; i < itemList.Length; i++)
        {
            itemList[i].Clear();
            itemList[i].Show(false);
        }

        BindModel(InventoryEvents.UseInventory, UseInventoryHandle);
        // index rises by one per row, so the nth row enumerated fills missileList[n].
        Dictionary<object, TemplateMissile> dic = CSVManager.GetInstance().GetCsv<TemplateMissile>();
        int index = 0;
        foreach (KeyValuePair<object, TemplateMissile> kv in dic)
        {
            AddMissile(index++,int.Parse(kv.Value.id),kv.Value.icon);
        }
    }

    public void SetRemoveItemFun(Action<int> fun)
    {
        _removeItem = fun;
    }

    void RemoveItem(int id)
    {
        if (_removeItem != null)
            _removeItem(id);
    }

    /// <summary>
    /// A duplicate id is ignored. When every slot is full, the last slot is evicted and reused. For
    /// example, with three slots holding 1, 2, 3, AddItem(7) drops 3 from itemDic, reports 3 to the
    /// callback and shows 7 in slot 2.
    /// </summary>
    public void AddItem(AttackSelect item, int id)
    {
        if (itemDic.ContainsKey(id))
            return;

        // Slots are packed from the front, so the count of entries is the next free slot.
        int index = itemDic.Count;
        
        if (itemDic.Count >= itemList.Length)
        {
            index = itemList.Length - 1;
            itemDic.Remove(itemList[index].GetId());
            RemoveItem(itemList[index].GetId());
        }

        // The cast assumes the bound model is a ModelInventory.
        itemList[index].Init(id, (_myModel as ModelInventory).GetCount(id), item.GetIcon(),false);
        itemList[index].Show(true);
        itemList[index].AddAction(BtnClick);
        itemDic.Add(id, itemList[index]);

    }

    /// <summary>
    /// Repacks the remaining entries so no gap is left where the id was.
    /// </summary>
    public void DeleteItem(int id)
    {
        itemDic.Remove(id);
        RemoveItem(id);
        UpdateItemList();
    }

    public void AddMissile(int idnex, int id,string icon)
    {
        missileList[idnex].Init(id, (_myModel as ModelInventory).GetMissileCount(id), icon,false);
        missileList[idnex].Show(true);
        missileList[idnex].AddAction(BtnClick);
    }

    /// <summary>
    /// Rewrites slots in itemDic enumeration order, then clears and hides every slot past the last
    /// entry. GameStart later rebuilds the id-to-slot mapping from these positions.
    /// </summary>
    void UpdateItemList()
    {
        int index = 0;
        foreach (KeyValuePair<int, AttackItem> kv in itemDic)
        {
            itemList[index].Init(kv.Key, (_myModel as ModelInventory).GetCount(kv.Key), (_myModel as ModelInventory).GetIcon(kv.Key),false);
            itemList[index].Show(true);
            itemList[index].AddAction(BtnClick);
            index++;
        }

        for (;index < itemList.Length; index++)
        {
            itemList[index].Clear();
            itemList[index].Show(false);
        }
    }

    /// <summary>
    /// objs[0] is the attack id and objs[1] its new count. The id must already be in itemDic, or
    /// the indexer throws.
    /// </summary>
    void UseInventoryHandle(object[] objs)
    {
        int attackId = (int)objs[0];
        int count = (int)objs[1];

        itemDic[attackId].SetCount(count);
    }

    /// <summary>
    /// Ids not in the table are ignored here.
    /// </summary>
    public void SetItemCount(int id,int count)
    {
        if(!itemDic.ContainsKey(id))
            return;
        itemDic[id].SetCount(count);   
    }

    public void BtnClick(int id)
    {
        if (ManagerBattlefield.Instance.GetState == GameState.GS_Select_AttackItem)
        {
            itemDic.Remove(id);
            RemoveItem(id);
            UpdateItemList();

        }
        else if (ManagerBattlefield.Instance.GetState == GameState.GS_Game_Play)
        {
            AttackIDChange(id);
            UpdateSelect(id);

            int level = LevelManager.Instance.SelSmallLevel + 1;//取当前正在进行的关卡数

            // Per-level key. For example, SelSmallLevel 4 gives level 5 and key "60005". A value
            // of 0 means the item has not been used in this level, and 1 means it has.
            int prefsLevel = level + 60000;

            int useItemState = PlayerPrefs.GetInt(prefsLevel.ToString());

            // The prompt appears only for a non-missile unit with a count of 0 when the item has
            // not yet been used in this level.
            if (!ConstantFun.IsMissile(id) && (_myModel as ModelInventory).GetCount(id) == 0 && useItemState == 0)
            {
                UIManager.GetInstance().ShowMessageBox("是否使用天降萌兵道具？使用后当前关卡将永久增加大量援兵！", "是",
                    go =>
                    {
                        UIManager.GetInstance().CloseMessageBox();
                        // The value under key "60000" is treated as a remaining count. At 0 or
                        // below, the shop opens preset to buy item 60000.
                        int allCount = PlayerPrefs.GetInt(60000.ToString());
                        if (allCount <= 0)
                        {
                            UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop);
                            UIShop shop = (UIShop)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Shop);
                            shop.SetBuyItemId(60000);
                        }
                        else
                        {
                            allCount--;
                            PlayerPrefs.SetInt(60000.ToString(), allCount);//更新个数
                            PlayerPrefs.SetInt(prefsLevel.ToString(), 1);//第一次使用标签  数量为0时表示没有数量时已经使用过此道具
                            (_myModel as ModelInventory).UpdateInventoryCount();
                            // After the inventory refresh, the counts of the visible slots are
                            // summed into MilitaryTotalCount.
                            int leftCount = 0;
                            for (int i = 0; i < itemList.Length; i++)
                            {
                                if (itemList[i].gameObject.activeSelf)
                                {
                                    itemList[i].SetCount((_myModel as ModelInventory).GetCount(itemList[i].GetId()));
                                    leftCount += itemList[i].GetCount();
                                }
                            }
                            (_myModel as ModelInventory).MilitaryTotalCount = leftCount;
                        }
                    });
            }
            else if (ConstantFun.IsMissile(id) && PlayerPrefs.GetInt(id.ToString()) == 0)
            {
                UIManager.GetInstance().ShowWindow(WindowID.WindowID_Shop);
                UIShop shop = (UIShop)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Shop);
                shop.SetBuyItemId(id);
            }
        }
    }

    /// <summary>
    /// Only the slot whose key matches id gets the highlight frame; all the others lose it.
    /// </summary>
    void UpdateSelect(int id)
    {
        foreach (KeyValuePair<int, AttackItem> kv in itemDic)
        {
            kv.Value.Selected(kv.Key == id);         
        }
    }

    void AttackIDChange(int id)
    {
        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, id);

    }

    /// <summary>
    /// The old Count is captured before Clear, so the first length slots are taken as the chosen
    /// units. For example, two units with counts 5 and 3 give MilitaryTotalCount 8. Missile ids
    /// must not match a unit id, or Add throws.
    /// </summary>
    public void GameStart()
    {
        int length = itemDic.Count;
        itemDic.Clear();
        int totalCount = 0;
        for (int i=0;i<length;i++)
        {
            itemDic.Add(itemList[i].GetId(), itemList[i]);
            totalCount+=ModelBattlefield.Instance.modelInventory.GetCount(itemList[i].GetId());
        }
        ModelBattlefield.Instance.modelInventory.MilitaryTotalCount = totalCount;

        foreach(AttackItem attackitem in missileList)
            itemDic.Add(attackitem.GetId(), attackitem);

        // The loop breaks after one pass, so the first entry in enumeration order becomes the
        // starting attack id.
        foreach (KeyValuePair<int, AttackItem> kv in itemDic)
        {
            AttackIDChange(kv.Key);
            UpdateSelect(kv.Key);
            break;
        }

    }

    /// <summary>
    /// Level 5 and above needs three units, levels 2 to 4 need two, and lower levels need one. For
    /// example, level 3 with one unit shows the first shortage message and returns false.
    /// </summary>
    public bool IsSelectMilitary(int level)
    {
        if (level >= 5)
        {
            if (itemDic.Count < 3)
            {
                UIManager.GetInstance().ShowMessageBox("小兵不足三个！", "取消",
                    go =>
                    {
                        UIManager.GetInstance().CloseMessageBox();
                        
                    });
                return false;
            }
        }
        else if (level >= 2)
        {
            if (itemDic.Count < 2)
            {
                UIManager.GetInstance().ShowMessageBox("小兵不足两个！", "取消",
                    go =>
                    {
                        UIManager.GetInstance().CloseMessageBox();

                    });
                return false;
            }
        }

        // This check only matters for levels below 2, because the branches above already required
        // more units.
        if (itemDic.Count < 1)
        {
            UIManager.GetInstance().ShowMessageBox("请先选择将要出战的小兵！", "取消",
                go =>
                {
                    UIManager.GetInstance().CloseMessageBox();

                });
            return false;
        }

        return true;
    }
}
