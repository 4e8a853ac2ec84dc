/*
 * Shows one selectable slot with a count label, an icon, a highlight frame, a confirmed-selection
 * mark and a lock overlay. Init fills all of these and works out the lock from the military
 * table's unlock value against the active level. AddAction stores a single click callback, which
 * gets the slot's id. Clear empties the id, text and icon but leaves the lock and the selection
 * mark as they are.
 */
using UnityEngine;
using System;
using ZyGames;
using Core.CSV;

public class AttackSelect : MonoBehaviour
{
    public UILabel lblCount;
    public UISprite texIcon;
    public GameObject backGround;
    public GameObject selected;
    public GameObject selectedFrame;
    public GameObject objlock;

    private Action<int> clickFun;
    private int mAttackId;

    /// <summary>
    /// When addCount is above 0, the label reads "count+addCount" in green, so 4 and 2 show "4+2".
    /// For the lock, ActiveLevel 2 with unlock 5 gives 3 &lt; 5, so the slot is locked. Ids missing
    /// from the military table are shown locked.
    /// </summary>
    public void Init(int id,int count,string icon,bool isSelect,int addCount = 0)
    {
        mAttackId = id;
        if(addCount>0)
        {
            lblCount.text = string.Format("{0}+{1}",count,addCount);
            lblCount.color = Color.green;
        }
        else
        {
            lblCount.text = count.ToString();
            lblCount.color = Color.white;
        }
        selectedFrame.SetActive(isSelect);
        texIcon.spriteName = icon;
        selected.SetActive(false);
        TemplateMilitary milData = CSVManager.GetInstance().GetData<TemplateMilitary>(id);
        if (milData != null)
        {
            objlock.SetActive(LevelManager.Instance.ActiveLevel + 1 < milData.unlock);
        }
        else
        {
            objlock.SetActive(true);
        }
    }

    /// <summary>
    /// Always uses the plus format and green colour, even when addCount is 0.
    /// </summary>
    public void UpdateCount(int count,int addCount)
    {
        lblCount.text = string.Format("{0}+{1}", count, addCount);
        lblCount.color = Color.green;
    }

    /// <summary>
    /// Changes only the text, so the colour from the last Init or UpdateCount stays.
    /// </summary>
    public void SetCount(int count)
    {
        lblCount.text = count.ToString();
    }

    public string GetIcon()
    {
        return texIcon.spriteName;
    }

    public void Selected(bool isSelect)
    {
        selectedFrame.SetActive(isSelect);
    }

    public void SureSelect()
    {
        selected.SetActive(true);
    }

    public void CancelSelect()
    {
        selected.SetActive(false);
    }

    public bool IsSelect()
    {
        return selected.activeSelf;
    }

    public void Show(bool bshow)
    {
        gameObject.SetActive(bshow);
    }

    public void OnClick()
    {
        if(clickFun!=null)
            clickFun(mAttackId);
    }

    /// <summary>
    /// Replaces any earlier callback; only one is kept.
    /// </summary>
    public void AddAction(Action<int> fun)
    {
        clickFun = fun;
    }

    public int GetId()
    {
        return mAttackId;
    }

    public void SetId(int id)
    {
        mAttackId = id;
    }

    /// <summary>
    /// The id becomes 0, and objlock and selected are left unchanged.
    /// </summary>
    public void Clear()
    {
        mAttackId = 0;
        lblCount.text = string.Empty;
        selectedFrame.SetActive(false);
        texIcon.spriteName = string.Empty;
    }

    public bool IsLock()
    {
        return objlock.activeSelf;
    }

}
