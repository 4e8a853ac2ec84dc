/*
 * The unit picker shown before a battle: one AttackSelect per unit of the castle map's inventory
 * (count, icon, lock). A tap picks an unlocked unit into the attack table or takes it out again; the
 * table reports the units it drops through CancenlSelect.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.MVC;

public class AttackItemSelect : UIView
{
	public GameObject itemPrefab;
	public UIGrid itemGrid;

	private Dictionary<int, AttackSelect> _items = new Dictionary<int, AttackSelect>();

	public AttackItemTable ItemTable { get; set; }

	public override void Init(Model model)
	{
		base.Init(model);
		gameObject.SetActive(true);

		List<Transform> olds = new List<Transform>();
		foreach (Transform child in itemGrid.transform)
		{
			olds.Add(child);
		}
		foreach (Transform child in olds)
		{
			child.parent = null;
			Destroy(child.gameObject);
		}
		_items.Clear();

		ModelInventory inventory = (ModelInventory)model;
		foreach (KeyValuePair<int, int> kv in inventory._inventoryCount)
		{
			GameObject itemObj = NGUITools.AddChild(itemGrid.gameObject, itemPrefab);
			itemObj.SetActive(true);
			AttackSelect item = itemObj.GetComponent<AttackSelect>();
			item.Init(kv.Key, kv.Value, inventory.GetIcon(kv.Key), false);
			UIBtnListener.Get(itemObj).SetClickListener(BtnClick, kv.Key);
			_items.Add(kv.Key, item);
		}
		itemGrid.Reposition();
	}

	public void BtnClick(GameObject go, int id)
	{
		AttackSelect item = go.GetComponent<AttackSelect>();
		if (item.IsLock())
		{
			return;
		}
		if (item.IsSelect())
		{
			item.CancelSelect();
			ItemTable.DeleteItem(id);
		}
		else
		{
			item.SureSelect();
			ItemTable.AddItem(item, id);
		}
	}

	public void SelectItem(int id)
	{
		if (_items.ContainsKey(id))
		{
			_items[id].SureSelect();
		}
	}

	public void CancenlSelect(int id)
	{
		if (_items.ContainsKey(id))
		{
			_items[id].CancelSelect();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
