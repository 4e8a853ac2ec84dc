/*
 * Shows the end-of-battle panel. InitOnAwake must run before Show, since it caches the child
 * objects by path. Show picks victory or failure from the castle model's core-destroyed flag,
 * grants rewards, keeps the best star count in PlayerPrefs under the level index and fills the
 * reward grid. ShowReward and AniDiamondEnd then reveal the rewards: diamonds first, then the item
 * grid.
 */
using System.Collections.Generic;
using UnityEngine;
using ZyGames;
using Core.CSV;

public class BattleResult : MonoBehaviour
{
    public GameObject itemPrefab;

    private BattleStatisticStar statisticStar;
    private GameObject victory;
    private GameObject fail;
    private UILabel diamond;
    private UIGrid itemGrid;
    private TweenScale aniDiamond;	//动画
    private TweenScale aniItem;		//动画

    public void InitOnAwake()
    {
        statisticStar = GameUtility.FindDeepChild<BattleStatisticStar>(gameObject, "StarWin");
        victory = GameUtility.FindDeepChild(gameObject, "Victory").gameObject;
        fail = GameUtility.FindDeepChild(gameObject, "Fail").gameObject;
        diamond = GameUtility.FindDeepChild<UILabel>(gameObject, "jiangli/moneyIcon/moneyText");
        itemGrid = GameUtility.FindDeepChild<UIGrid>(gameObject, "jiangli/ItemGrid");

        aniDiamond = GameUtility.FindDeepChild<TweenScale>(gameObject, "jiangli/moneyIcon");
        aniItem = itemGrid.GetComponent<TweenScale>();
    }

    public void Show(int star)
    {
        gameObject.SetActive(true);

        // The reward visuals stay hidden until ShowReward runs.
        aniDiamond.transform.gameObject.SetActive(false);
        itemGrid.transform.gameObject.SetActive(false);
        int selLevel = LevelManager.Instance.SelSmallLevel;
        // -1 means this level has no stored star count, so it has never been won.
        int curStar = PlayerPrefs.GetInt(selLevel.ToString(), -1);

        // Clears reward entries left from an earlier Show.
        foreach(Transform trans in itemGrid.transform)
        {
            DestroyObject(trans.gameObject);
        }

        ManagerAudio.Instance.StopBG();
        if (ModelBattlefield.Instance.modelCastle.RoomCoreDestory)//胜利界面显示
        {
            ManagerAudio.PlayAudio("battle_win");
            statisticStar.SetCount(star);
            fail.SetActive(false);
            victory.SetActive(true);

            // On a first win, the star reward counts up from 0 and the win reward is also granted.
            // On a replay, it counts up from the stored stars. For example, 1 stored star and a
            // 3-star win call GetStarReward(1, 3).
            if (curStar == -1)
            {
                ModelBattlefield.Instance.modelCastle.GetStarReward(0, star);
                ModelBattlefield.Instance.modelCastle.GetWinReward();
            }
            else
            {
                ModelBattlefield.Instance.modelCastle.GetStarReward(curStar, star);
            }
            

            // Only improvements are stored; on a first win, -1 is below any star count.
            if (star > curStar)
            {
                PlayerPrefs.SetInt(selLevel.ToString(), star);
            }

            diamond.text = string.Format("+{0}", ModelBattlefield.Instance.modelCastle.rewardInfo.diamond);

            foreach (KeyValuePair<int,int> kv in ModelBattlefield.Instance.modelCastle.rewardInfo.itemList)
            {
                AddItemReward(kv.Key,kv.Value);
            }

            LevelManager.Instance.PassLevel();
        }
        else//失败界面显示
        {
            fail.SetActive(true);
            victory.SetActive(false);
            diamond.text = string.Empty;
            statisticStar.SetCount(0);
            ManagerAudio.PlayAudio("battle_lose");

        }
        
    }

    /// <summary>
    /// Ids missing from the missile table get no grid entry.
    /// </summary>
    void AddItemReward(int id,int count)
    {
        TemplateMissile itemData = CSVManager.GetInstance().GetData<TemplateMissile>(id);
        if (itemData == null)
            return;
        GameObject itemObj = NGUITools.AddChild(itemGrid.gameObject, itemPrefab);
        itemObj.SetActive(true);
        RewardItem item = itemObj.GetComponent<RewardItem>();
        item.Init(itemData.icon,count);
    }



    /// <summary>
    /// Item rewards are shown directly only when there are no diamonds; otherwise AniDiamondEnd
    /// shows them.
    /// </summary>
    public void ShowReward()
    {
        if (ModelBattlefield.Instance.modelCastle.rewardInfo.diamond > 0)
        {
            aniDiamond.ResetToBeginning();
            aniDiamond.transform.gameObject.SetActive(true);
            aniDiamond.PlayForward();
        }
        else if (ModelBattlefield.Instance.modelCastle.rewardInfo.itemList.Count > 0)
        {
            aniItem.ResetToBeginning();
            itemGrid.transform.gameObject.SetActive(true);
            aniItem.PlayForward();
        }
    }

    /// <summary>
    /// Shows the item grid after the diamond step, but only if there are item rewards.
    /// </summary>
    public void AniDiamondEnd()
    {
        if (ModelBattlefield.Instance.modelCastle.rewardInfo.itemList.Count > 0)
        {
            aniItem.ResetToBeginning();
            itemGrid.transform.gameObject.SetActive(true);
            aniItem.PlayForward();
        }
    }
}
