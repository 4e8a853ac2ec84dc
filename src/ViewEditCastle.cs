/*
 * Edit-mode castle view. On CreateBuilding it instantiates the room prefab under itself and
 * initializes a room view with the model. On SaveResult it shows a success or failure message that
 * clears after 3 seconds.
 */
using UnityEngine;
using Core.MVC;

/// <summary>
/// 编辑模式城堡View
/// </summary>
public class ViewEditCastle : View
{
    private UILabel _lbl;
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init(Model model)
    {
        base.Init(model);
        BindModel(EditEvents.CreateBuilding, CreateBuilding);
        BindModel(EditEvents.SaveResult, SaveResult);
    }

    /// <summary>
    /// 创建建筑
    /// </summary>
    private void CreateBuilding(object[] objs)
    {
        ModelEditRoom model = objs[0] as ModelEditRoom;

        GameObject block = Instantiate(Resources.Load<GameObject>(model.prefabPath)) as GameObject; //block
        block.transform.parent = this.transform;

        ViewEditRoom viewBlock = block.AddComponent<ViewEditRoom>();
        viewBlock.Init(model);
    }
    //显示保存结果
    private void SaveResult(object[] objs)
    {
        if (_lbl == null)
        {
            // The label is looked up by the name "Result" once and cached.
            _lbl = GameObject.Find("Result").GetComponent<UILabel>();
        }

        // While a message is still showing, new results are ignored, so at most one message and
        // one pending clear exist.
        if (_lbl.text != string.Empty) return;

        if ((bool)objs[0])
        {
            _lbl.text = "数据已保存";
        }
        else
        {
            _lbl.text = "建筑摆放不合理，无法保存数据";
        }
        // The repeating call cancels itself on its first run, so it acts as one clear after 3
        // seconds.
        InvokeRepeating("setInterval", 3f, 1f);
    }
    private void setInterval()
    {
        _lbl.text = string.Empty;
        CancelInvoke("setInterval");
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
