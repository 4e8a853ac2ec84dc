/*
 * Shows a spoils count for gold or crystal. It starts from the model's maximum value, and
 * afterwards shows the first argument of each matching change event.
 */
using UnityEngine;
using Core.MVC;

public class SpoilsItem : UIView
{
    public UILabel _countLabel;

    private SourceTypes _type;

    public void Init(Model model, SourceTypes type)
    {
        base.Init(model);
        _type = type;
        BindEventHandle();
    }

    void BindEventHandle()
    {
        int count = 0;
        switch (_type)
        {
            case SourceTypes.Gold:
                count = (_myModel as ModelRecord).SpoilsGoldMax;
                BindModel(RecordEvents.SpoilsGoldChange, CountChange);
                break;
            case SourceTypes.Crystal:
                count = (_myModel as ModelRecord).SpoilsCrystalMax;
                BindModel(RecordEvents.SpoilsCrystalChange, CountChange);
                break;
        }

        _countLabel.text = count.ToString();
    }

    void CountChange(params object[] obj)
    {
        _countLabel.text = obj[0].ToString();
    }
}
