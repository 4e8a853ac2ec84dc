/*
 * Builds an editor list of military units, each with a counter; defense units are skipped. A click
 * adds one to the counter, or takes one away while Left Ctrl is held, never going below 0. Every
 * change pushes the whole dictionary to ModelEditCastle. An EditInventoryNum event resets all
 * counters and loads new ones from a list of alternating id and count entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.MVC;
using Core.CSV;

public class MilitaryMenu : MonoBehaviour
{
    public GameObject itemPrefab;
    public UIGrid itemGrid;

    /// <summary>
    /// Keyed by the table key cast to int; the same key is passed back as the click parameter.
    /// </summary>
    Dictionary<int,MilitaryItem> militaryList = new Dictionary<int,MilitaryItem>();
    bool _ctrlKeyDown = false;

    public GameObject scrollBar;

    // Use this for initialization
	void Start ()
    {
        // Paired with the removal in OnDestroy, so the handler does not outlive this object.
        NotifyManager.AddEventHandler(EditorEvents.EditInventoryNum, InitMilitaryNum);
        Dictionary<object,TemplateMilitary> dic = Core.CSV.CSVManager.GetInstance().GetCsv<TemplateMilitary>();
        foreach (KeyValuePair<object, TemplateMilitary> kv in dic)
        {
            if (ConstantFun.IsDefenseMilitary(int.Parse(kv.Value.id)))
            {
                continue;//选出特殊小兵
            }
            GameObject itemObj =  NGUITools.AddChild(itemGrid.gameObject, itemPrefab);
            itemObj.SetActive(true);
            MilitaryItem item = itemObj.GetComponent<MilitaryItem>();
            item.icon.spriteName = kv.Value.icon;
            item.count.text = "0";

            UIBtnListener listener = UIBtnListener.Get(itemObj);
            listener.SetClickListener(BtnClick, (int)kv.Key);
            militaryList.Add((int)kv.Key, item);
        }

        // Repositions the grid after every child is added, then resets the scroll so the list
        // starts at the top.
        itemGrid.Reposition();
        UIScrollView scroll = gameObject.GetComponent<UIScrollView>();
        scroll.ResetPosition();
	}

    void OnDestroy()
    {
        militaryList.Clear();
        NotifyManager.RemoveEventHandler(EditorEvents.EditInventoryNum, InitMilitaryNum);
    }

    void BtnClick(GameObject gameObj,int param)
    {
        MilitaryItem item = gameObj.GetComponent<MilitaryItem>();
        int count;
        // Text that cannot be parsed counts as 0.
        int.TryParse(item.count.text, out count);
        if(_ctrlKeyDown && count>0)
        {
            count--;
        }
        else
        {
            count++;
        }
        item.count.text = count.ToString();
        if (militaryList.ContainsKey(param))
        {
            militaryList[param] = item;
        }
        ModelEditCastle.Instance.SetMilitaryList(militaryList);
    }

    void InitMilitaryNum(object [] objs)
    {
        ClearMilitaryNum();

        // Even indices hold ids and the next entry holds that id's count text. Empty id entries
        // are skipped, and ids not in the list are ignored.
        string[] strList = ToolExtensionMethod.ToStringArray(objs[0].ToString());
        for(int i=0;i<strList.Length;i+=2)
        {
            if (strList[i] == string.Empty)
                continue;
            int id = int.Parse(strList[i]);
            if (militaryList.ContainsKey(id))
            {
                militaryList[id].count.text = strList[i + 1];
            }
        }

        ModelEditCastle.Instance.SetMilitaryList(militaryList);
    }

    void ClearMilitaryNum()
    {
        foreach(KeyValuePair<int,MilitaryItem> kv in militaryList)
        {
            kv.Value.count.text = "0";
        }
    }

    /// <summary>
    /// Read every frame so that BtnClick sees the current Ctrl state.
    /// </summary>
    void Update()
    {
        _ctrlKeyDown = Input.GetKey(KeyCode.LeftControl);

    }
}
