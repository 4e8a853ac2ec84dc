/*
 * Shows one level goal as a text line with a completion mark and an optional countdown bar. init
 * parses the goal string into a type, two parameters and a time limit, builds the description and
 * shows the first progress. Callers then feed game events into UpdateTargetParam, which recomputes
 * progress from the battlefield models and sets the mark. BeginTimer starts a once-per-second
 * coroutine that drains the bar; at zero it flags the end so an unmet destroy goal becomes a
 * lasting failure. IsFinished reports the mark.
 */
using UnityEngine;
using Core.MVC;
using Core.CSV;
using System.Collections;

public class UITargetItem : MonoBehaviour {

    public UILabel text;            //文本
    public GameObject finish;       //完成标志

    private string mDescribe;           //描述
    private GameTarget mTargetType;     //类型
    /// <summary>
    /// Required count or threshold that the progress is compared against.
    /// </summary>
    private int param2;                 //参数2
    /// <summary>
    /// Time limit in seconds; Counting decrements it, so it reads zero once the timer has run out.
    /// </summary>
    private int time;                   //时间
    private int param1;                 //参数1

    /// <summary>
    /// Only the two destroy goal types read this flag.
    /// </summary>
    bool timeEnd = false;               //计时完毕
    /// <summary>
    /// Once set, UpdateTargetParam ignores every later call, so the timeout text stays.
    /// </summary>
    bool bFailed = false;               //失败
    UIProgressBar proBar;
    /// <summary>
    /// Starting seconds, kept as the divisor for the bar fraction.
    /// </summary>
    float totalTime = 0;                    //总时间
	void Start () {
	
	}

    //初始化
    public void init(string target)
    {
        finish.SetActive(false);
        timeEnd = false;
        bFailed = false;
        mTargetType = GameTarget.GT_Begin;
        // An empty target keeps earlier description and parameters and skips the first progress
        // update.
        if (target != string.Empty)
        {
            mDescribe = GetTargetDescribe(target);
            UpdateTargetParam(mTargetType);
        }
        // The progress bar is looked up once among children and then cached.
        if (proBar == null)
        {
            proBar = gameObject.GetComponentInChildren<UIProgressBar>();
        }
        // The bar's fill shows only for timed goals and starts full.
        proBar.foregroundWidget.enabled = time > 0;
        proBar.value = 1;
    }

    //得到关卡目标的描述
    public string GetTargetDescribe(string target)
    {

        // Needs at least four values, or indexing throws; for [1, 20000, 2, 60] the goal is
        // GT_Destroy_Building_Count on template 20000, count 2, within 60 seconds.
        int[] paramArr = target.ToIntArray();

        mTargetType = (GameTarget)paramArr[0];
        param1 = paramArr[1];
        param2 = paramArr[2];
        time = paramArr[3];

        switch (mTargetType)
        {
            case GameTarget.GT_Destroy_Building_Count:
                string name = string.Empty;
                // param1 is tried as a room template first, then as a defense template; if neither
                // exists, the name stays empty.
                TemplateRoom templateRoom = CSVManager.GetInstance().GetData<TemplateRoom>(param1);
                if (templateRoom == null)
                {
                    TemplateDefense templateDefs = CSVManager.GetInstance().GetData<TemplateDefense>(param1);
                    if (templateDefs != null)
                    {
                        name = templateDefs.name;
                    }
                }
                else
                {
                    name = templateRoom.name;
                }

                if (time > 0)
                {
                    return string.Format( "在{0}秒内摧毁{1}", time, name);
                }
                else
                {
                    return string.Format( "摧毁{0}", name);
                }
            case GameTarget.GT_Destroy_Castle_Percent:
                if (time > 0)
                {
                    return string.Format( "在{0}秒内摧毁整体建筑", time, param1);
                }
                else
                {
                    return "摧毁整体建筑";
                }
            case GameTarget.GT_Item_Count_Limit:
                TemplateMissile missile = CSVManager.GetInstance().GetData<TemplateMissile>(param1);
                if (missile != null)
                {
                    return string.Format( "限制使用{0}数量", missile.name);
                }
                break;
            case GameTarget.GT_Item_Use_Limit:
                TemplateMissile missile2 = CSVManager.GetInstance().GetData<TemplateMissile>(param1);
                if (missile2 != null)
                {
                    return string.Format( "使用{0}数量", missile2.name);
                }
                break;
            case GameTarget.GT_Military_Count_Limit:
                TemplateMilitary military = CSVManager.GetInstance().GetData<TemplateMilitary>(param1);
                if (military != null)
                {
                    return string.Format( "限制派遣{0}数量", military.name);
                }
                break;
            case GameTarget.GT_Military_Use_Limit:
                TemplateMilitary military2 = CSVManager.GetInstance().GetData<TemplateMilitary>(param1);
                if (military2 != null)
                {
                    return string.Format( "派遣{0}数量", military2.name);
                }
                break;
            case GameTarget.GT_Military_Life_Count:
                TemplateMilitary military3 = CSVManager.GetInstance().GetData<TemplateMilitary>(param1);
                if (military3 != null)
                {
                    return string.Format( "{0}存活数量", military3.name);
                }
                break;
		}

        // Reached by GT_Begin, GT_End and by item or military goals whose template is missing.
        return string.Empty;
    }

    //更新目标参数
    public void UpdateTargetParam(GameTarget type,string param=null)
    {
        // Calls for another goal type are ignored, as are all calls after a failure.
        if (mTargetType != type || bFailed)
        {
            return;
        }

        // Types with no case leave data null, so the label shows only the description.
        string data = null;

        switch (mTargetType)
        {
        case GameTarget.GT_Destroy_Building_Count:
			// Destroyed buildings of template param1 are counted, and the goal is met at param2.
			int destoryCount= ModelBattlefield.Instance.modelCastle.GetCastleDestoryCount(param1.ToString());
                // After time runs out, an unmet count becomes a permanent timeout; a met count
                // keeps showing progress.
                if (timeEnd && destoryCount<param2)
                {
                    data = "   超时";
                    bFailed = true;
                }
                else
                {
                    finish.SetActive(destoryCount >= param2);
                    data = string.Format("   {0}/{1}", destoryCount, param2);
                }
                break;
            case GameTarget.GT_Destroy_Castle_Percent:
                // DestoryRate is truncated to a whole percent, so 0.756 becomes 75, and compared
                // with param1.
                int destoryRate = (int)(ModelBattlefield.Instance.modelCastle.DestoryRate * 100);
                if (timeEnd && destoryRate < param1)
                {
                    data = "   超时";
                    bFailed = true;
                }
                else
                {
                    finish.SetActive(destoryRate>=param1);
                    data = string.Format( "   {0}%/{1}%", destoryRate, param1);
                }
                break;
            // Current inventory count of param1 is compared with param2; the timer does not affect
            // these limit goals.
            case GameTarget.GT_Item_Count_Limit:
			case GameTarget.GT_Military_Count_Limit:
                int count = ModelBattlefield.Instance.modelInventory.GetCount(param1);
                finish.SetActive(count >= param2);
                data = string.Format( "   {0}/{1}", count, param2);
                break;
		case GameTarget.GT_Item_Use_Limit:
		case GameTarget.GT_Military_Use_Limit:
                // Uses how many of param1 have been used so far instead of how many remain.
                int count2 = ModelBattlefield.Instance.modelInventory.GetUseCount(param1);
                finish.SetActive(count2 >= param2);
                data = string.Format("   {0}/{1}", count2, param2);
                break;
		case GameTarget.GT_Military_Life_Count:
			// A unit ID from the caller filters out other units' deaths; a null param always
			// recomputes.
			if(param != null && !param.Equals(param1.ToString())){
				return;
			}
			// The inventory count plus the manager's life count for param1 is used, so 3 and 2
			// give 5 against param2; the manager part is skipped when no instance exists.
			int count3 = ModelBattlefield.Instance.modelInventory.GetCount(param1);
			if( ManagerBattlefield.Instance != null ){
				count3 += ManagerBattlefield.Instance.GetMilitaryLifeCount(param1.ToString() ); 
			}
			finish.SetActive(count3 >= param2);
			data = string.Format( "   {0}/{1}", count3, param2);
			break;
        }

        // The label is rebuilt on each call as description plus status text.
        text.text = mDescribe + data;
    }

    //开始计时
    public void BeginTimer()
    {
        // Untimed goals start no coroutine, so timeEnd stays false for them.
        if (time > 0)
        {
            totalTime = time;
            StartCoroutine(Counting());
        }
    }

    //进行计时
    IEnumerator Counting()
    {
        while (time > 0)
        {
            yield return new WaitForSeconds(1f);
            // Float division by totalTime, so with 30 seconds the first tick sets 29/30, about
            // 0.967.
            proBar.value = (--time) / totalTime;
        }
        proBar.foregroundWidget.enabled = false;
        // The flag is set before the final update so destroy goals judged now can fail.
        timeEnd = true;
        UpdateTargetParam(mTargetType);
    }

    //是否完成
    public bool IsFinished()
    {
        // Completion is the mark's active state, so it reflects only the latest update.
        return finish.activeSelf;
    }
}
