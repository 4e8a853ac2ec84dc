/*
 * One entry in the level-selection list. Setting Level shows the level number, its star count and
 * a VIP marker when the level is unlocked, or a lock icon when it is not. Clicking an unlocked
 * entry stores it as the selected level and raises EnterLevel with 1000 plus the level index.
 * Clicking a locked entry shows a message box instead.
 */
using UnityEngine;
using Core.MVC;

public class UIItemLevel : MonoBehaviour
{
    public UILabel LevelLabel;
    public UISprite LockSprite;
    public GameObject[] starArray;
    private int mLevel;

    public int Level
    {
        get { return mLevel; }
        // Level is zero-based. It counts as unlocked when ActiveLevel is greater than or equal to
        // it, and the label shows it plus one.
        set {
            mLevel = value;
            if (LevelManager.Instance.ActiveLevel >= value)
            {
                LevelLabel.gameObject.SetActive(true);
                LockSprite.gameObject.SetActive(false);
                LevelLabel.text = (value + 1).ToString();
                // The star count is stored in PlayerPrefs under the level index as a string and
                // defaults to 0.
                int count = PlayerPrefs.GetInt(mLevel.ToString(), 0);
                this.SetCount(count);

                //读取VIPkey
                int vipKey = mLevel + 1;
                // The VIP key is the displayed number plus 60000; for example, level index 4 reads
                // key 60005. A missing key reads 0, which hides the marker.
                vipKey += 60000;
                int vipOpen = PlayerPrefs.GetInt(vipKey.ToString());
                vip.SetActive(vipOpen > 0);
            }
            else
            {
                LevelLabel.gameObject.SetActive(false);
                LockSprite.gameObject.SetActive(true);
                // The parent of the first star holds all the stars, so hiding it hides the whole
                // star row for a locked level.
                starArray[0].transform.parent.gameObject.SetActive(false);
                vip.SetActive(false);
            }
        }
    }
	
	public GameObject vip;

    public void OnLevelItemClick()
    {
        if (LevelManager.Instance.ActiveLevel < mLevel)
        {
			// A locked level shows a message box with a single cancel button that closes it, and
			// the selection is left unchanged.
			UIManager.GetInstance().ShowMessageBox("本关尚未解锁，请选择其他关卡",  "取消", 
				delegate(GameObject obj) {
					UIManager.GetInstance().CloseMessageBox();
				} );
            return;
        }
        else
        {
            LevelManager.Instance.SelSmallLevel = mLevel;
            // The event carries 1000 plus the level index; level index 2 sends 1002.
            Core.MVC.NotifyManager.RaiseEvent(EventTypes.EnterLevel, (1000 + mLevel));
        }
    }


   

    public void SetCount(int count)
    {
        starArray[0].transform.parent.gameObject.SetActive(true);
        // The loop always covers three stars, so starArray needs at least three entries. A count
        // of 2 turns on stars 0 and 1 and turns off star 2.
        for (int i = 0; i < 3; i++)
        {
            if (i < count)
            {
                starArray[i].SetActive(true);
            }
            else
            {
                starArray[i].SetActive(false);
            }
        }
    }
}
