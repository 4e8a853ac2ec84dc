/*
 * Shows one resource, gold or crystal, as a number and a bar whose width scales with current over
 * maximum. Init reads the starting values from the record model and binds the matching change
 * event. On each change, Update counts the number from its old value to the new one over timeMax
 * seconds while the icon tween plays.
 */
using UnityEngine;
using Core.MVC;

public class SelfItem : UIView
{
    public UILabel crtCount;
    public UISprite contain;
    public UISprite icon;
    public float timeMax;

    private SourceTypes _type;
    TweenScale _iconAnim;
    private int _containWidthMax;
    private int _containHeighMax;
    private int _countMax;
    private int _countTo;
    private int _countFrom;
    private int _countCrt;
    private float _timeTo;
    private bool _isJump;

    public void Init(Model model,SourceTypes type)
    {
        base.Init(model);
        _type = type;
        _iconAnim = icon.GetComponent<TweenScale>();
        _iconAnim.enabled = false;
        icon.transform.localScale = Vector3.one;
        BindEventHandle();
    }

    void Update()
    {
        if (_isJump)
        {
            // Progress runs from 0 to 1 over timeMax. For example, with timeMax 1 and 0.25 s gone,
            // going from 100 to 200 shows 125. Lerp clamps the progress, so the value stops at the
            // target.
            _countCrt = (int)Mathf.Lerp(_countFrom, _countTo, 1f - (_timeTo - Time.time)/timeMax);
            SetCrtCount(_countCrt, _countMax);
            // The frame that passes _timeTo has already drawn the target value before the
            // animation stops.
            if (Time.time > _timeTo)
            {
               _isJump = false;
               _iconAnim.enabled = false;
            }
        }
    }

    void BindEventHandle()
    {
        switch (_type)
        {
            case SourceTypes.Gold :
                _countMax = (_myModel as ModelRecord).SelfGoldMax;
                _countCrt = (_myModel as ModelRecord).SelfGold;
                BindModel(RecordEvents.SelfGoldChange, CountChange);
                break;
            case SourceTypes.Crystal :
                _countMax = (_myModel as ModelRecord).SelfCrystalMax;
                _countCrt = (_myModel as ModelRecord).SelfCrystal;
                BindModel(RecordEvents.SelfCrystalChange, CountChange);
                break;
        }
        crtCount.text = _countCrt.ToString();

        // The bar's size at Init is taken as the full size for the maximum count.
        _containWidthMax = contain.width;
        _containHeighMax = contain.height;

        SetCrtCount(_countCrt, _countMax);
    }

    /// <summary>
    /// A new change starts from the value shown now, so an interrupted count keeps going from where
    /// it was.
    /// </summary>
    void CountChange(params object[] obj)
    {
        _countTo = (int)obj[0];
        _countFrom = _countCrt;
        _timeTo = Time.time + timeMax;
        _isJump = true;
        _iconAnim.enabled = true;
    }

    void SetCrtCount(int crt,int max)
    {
        crtCount.text = crt.ToString();
        // Width is full width times crt over max. For example, a width of 200 with 30 of 60 gives
        // 100.
        contain.SetDimensions((int)((float)(_containWidthMax*crt)/max), _containHeighMax);
    }
}
