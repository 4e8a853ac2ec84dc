/*
 * Draws a boss health bar split into stacked segments of OneInBarHPQuantity HP each. InitBoosBar
 * and UpdateBossBar set the front bar's fill and segment index from HP. Update then runs every
 * frame and drains the back bar toward the front one, a segment at a time. It picks colours from
 * BarColorList by segment index and raises the back bar's widget depths above the front bar while
 * the back bar is still on a higher segment. Drain speed rises with the number of segments between
 * the two bars.
 */
using UnityEngine;

public class BossHPBarControl : MonoBehaviour {

    public Color[] BarColorList;                    // 血条颜色变化数组

    public UIProgressBar HPBar;                     // 血条
    public UIProgressBar HPBarBack;                 // 血条后层
    public UIProgressBar HPBarBackShade;            // 血条后层阴影

    public UISprite HPBackSprite;                   // 作底血条Sprite
    public UILabel HPLabel;                         // 血量Label,显示剩余血量条数
    public GameObject ObjBarCount;                  // 血量条总数栏

    public int OneInBarHPQuantity;                  // 单个血条血量

    public UISprite HeadIcon;                       // Icon头像

    public float BarBackReduceSpeed = 0.1f;         // 底层血条下降减少速度

    private int atHPColorIndex = 0;                 // 当前前层颜色索引

    /// <summary>
    /// The index setters for the front, back and background colours wrap the same way: any negative
    /// value becomes the last index, and other values wrap modulo the list length. With 4 colours,
    /// -1 gives 3 and 5 gives 1. BarColorList must be non-empty, or the modulo divides by zero.
    /// </summary>
    private int AtHpColorIndex {
        get { return atHPColorIndex; }
        set {
            if (value < 0)
            {
                value = BarColorList.Length - 1;
            }
            value %= BarColorList.Length;
            atHPColorIndex = value;
        }
    }

    private int atBackHPColorIndex = 0;             // 当前底层颜色索引

    private int AtBackHpColorIndex {
        get { return atBackHPColorIndex; }
        set {
            if (value < 0)
            {
                value = BarColorList.Length - 1;
            }
            value %= BarColorList.Length;
            atBackHPColorIndex = value;
        }
    }

    private int atSpriteHPColorIndex = 0;           // 当前背景Sprite颜色索引

    private int AtSpriteHPColorIndex {
        get { return atSpriteHPColorIndex; }
        set {
            if (value < 0)
            {
                value = BarColorList.Length - 1;
            }
            value %= BarColorList.Length;
            atSpriteHPColorIndex = value;
        }
    }

    private int atHPQuantity = 0;                   // 当前前层血条数量
    private int atBackHPQuantity = 0;               // 当前底层血条数量

	void Update () {
        HPBarBackShade.value = HPBarBack.value;     // 后层阴影跟随底层血条

        AtHpColorIndex = atHPQuantity;              // 更新颜色索引
        AtBackHpColorIndex = atBackHPQuantity;
        // The background sprite uses the colour one step below the back bar's, so the segment
        // underneath shows its own colour. When the back index is 0, the -1 wraps to the last
        // colour.
        AtSpriteHPColorIndex = AtBackHpColorIndex - 1;

        // The back bar drains while it is fuller than the front bar, or while it still sits on a
        // higher segment, even if its fill is lower.
        if (HPBar.value < HPBarBack.value || atBackHPQuantity > atHPQuantity)
        {
            HPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;

            // When the back bar is nearly empty and still above the front segment, it refills to
            // full and steps down one segment. It never steps below segment 0.
            if (HPBarBack.value < 0.01f && atBackHPQuantity != 0 && atBackHPQuantity > atHPQuantity)
            {
                HPBarBack.value = 1;
                atBackHPQuantity --;
            }
        }

        // 更新颜色
        HPBar.foregroundWidget.color = BarColorList[AtHpColorIndex];
        // The front colour comes from the front segment index and the back colour from the back
        // segment index, so the two bars differ while the back one lags.
        HPBarBack.foregroundWidget.color = BarColorList[AtBackHpColorIndex];
        HPBackSprite.color = BarColorList[AtSpriteHPColorIndex];

        // 更新深度
        HPBarBack.foregroundWidget.depth = (atBackHPQuantity > atHPQuantity) ? 7 : 3;
        // While the back bar is on a higher segment, the back bar, its shade and the background
        // take depths 7, 8 and 5, which draw them above the front bar. Otherwise they drop to 3, 4
        // and 1 beneath it.
        HPBarBackShade.foregroundWidget.depth = (atBackHPQuantity > atHPQuantity) ? 8 : 4;
        HPBackSprite.depth = (atBackHPQuantity > atHPQuantity) ? 5 : 1;

        if (atBackHPQuantity == 0)
        {
            // On the last segment nothing lies underneath, so the background sprite is made fully
            // transparent.
            HPBackSprite.color = new Color(0, 0, 0, 0);
        }

        // The segment count panel shows only while more than one segment remains.
        ObjBarCount.SetActive(atBackHPQuantity > 0);

        // 更新血条数量
        HPLabel.text = (atBackHPQuantity + 1).ToString();

        // 血条差值绝对值
        int dValue = Mathf.Abs(atHPQuantity - atBackHPQuantity);

        // 根据差值绝对值大小调整血条底层下降速度
        
        if (dValue == 0)
        {
            // Later checks override earlier ones. A gap of 0 gives 0.1, or 1 if the front bar is
            // empty; 1 to 4 gives 1; 5 to 9 gives 1.5; 10 to 14 gives 2; 15 to 19 gives 3; 20 or
            // more gives 4. The speed is in fill units per second, so at 2 a full segment drains
            // in half a second.
            BarBackReduceSpeed = 0.1f;
        }

        if ((dValue >= 1) || (dValue == 0 && HPBar.value == 0))
        {
            BarBackReduceSpeed = 1;
        }

        if (dValue >= 5)
        {
            BarBackReduceSpeed = 1.5f;
        }

        if (dValue >= 10)
        {
            BarBackReduceSpeed = 2;
        }

        if (dValue >= 15)
        {
            BarBackReduceSpeed = 3;
        }

        if (dValue >= 20)
        {
            BarBackReduceSpeed = 4;
        }

        // Foregrounds are hidden only at an exact value of 0, so a tiny leftover fill still shows.
        HPBar.foregroundWidget.gameObject.SetActive(HPBar.value == 0 ? false : true);

        // 前层底层血值为0时不显示
        HPBarBack.foregroundWidget.gameObject.SetActive(HPBarBack.value == 0 ? false : true);

        // 阴影值为0时不显示
        HPBarBackShade.foregroundWidget.gameObject.SetActive(HPBarBackShade.value == 0 ? false : true);
	}

    /// <summary>
    ///  血条更新
    /// </summary>
    public void UpdateBossBar(int curHP, int maxHP)
    {
        // The HP is shifted down by one so that an exact multiple shows the lower segment full.
        // With 100 per segment, 250 HP gives fill 0.5 on segment 2, while 200 HP gives fill 1.0 on
        // segment 1. For 0 HP, C# truncation gives -1 % 100 = -1 and -1 / 100 = 0, so the fill is
        // 0 on segment 0.
        HPBar.value = (float)((curHP - 1) % OneInBarHPQuantity + 1) / OneInBarHPQuantity;
        atHPQuantity = (curHP - 1) / OneInBarHPQuantity;
    }

    /// <summary>
    ///  初始化Boss血条
    /// </summary>
    public void InitBoosBar(int curHP, int maxHP, string headIcon)
    {                      

        // Unlike UpdateBossBar, this uses curHP without the minus one. For example, 300 HP at 100
        // per segment gives label 3 and segment 2. Both bars start full.
        HPLabel.text = (curHP / OneInBarHPQuantity).ToString();
        HPBar.value = 1;
        HPBarBack.value = HPBar.value;

        // Starting the back segment equal to the front segment means Update does not drain
        // anything until the HP changes.
        atHPQuantity = curHP / OneInBarHPQuantity - 1;
        atBackHPQuantity = atHPQuantity;


        HeadIcon.spriteName = headIcon;
    }
}
