/*
 * Life bar for a block, hidden until the block is hit; it then shows the remaining life fraction
 * and hides again 5 seconds after the last hit or when life reaches zero.
 */
using UnityEngine;
using Core.MVC;

public class ViewBlockLifebar : View {

    private float _maxLife;

    private float _existTime;
	
	
	private float _showTime;
    private UISlider _blood;


    public override void Init(Model model)
    {
        base.Init(model);

        BindEventHandler();
        // Kept as a float so the fraction in GetAttackHandle is not integer division.
        _maxLife = (model as ModelBlock).maxLife;
        _existTime = 5f;
        _blood = gameObject.GetComponentInChildren<UISlider>();
        _blood.value = 1f;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls Update only while the object is active, so this timer runs only after a hit has
    /// shown the bar.
    /// </summary>
    private void Update()
    {
        // 如果显示超过5S则隐藏
        if (Time.time - _showTime > _existTime)
        {
            gameObject.SetActive(false);
        }
    }

    // 响应伤血
    private void GetAttackHandle(object[] objs)
    {
        gameObject.SetActive(true);

        _showTime = Time.time;

        int curLife = (int)objs[0];

        if (curLife <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        // For example 30 of 120 life gives 0.25.
        _blood.value = curLife / _maxLife;
    }

    private void BindEventHandler()
    {
        BindModel(BlockEvents.GetAttack, GetAttackHandle);
    }
}
