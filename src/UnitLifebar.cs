using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class UnitLifebar : MonoBehaviour
{
	private Dictionary<int, Color> _lifeColor;
	private float _existTime;
	private float _showTime;
	public UISlider _blood;
	public void Init()
	{
		_lifeColor = new Dictionary<int, Color>();
		_lifeColor.Add(30, new Color(1f, 0f, 0f));
		_lifeColor.Add(50, new Color(1f, 0.33f, 0f));
		_lifeColor.Add(100, new Color(0.05f, 1f, 0f));
		_existTime = 5f;
		_blood.value = 1f;
		_blood.foregroundWidget.color = new Color(0.05f, 1f, 0f);
		base.gameObject.SetActive(false);
	}
	private void Update()
	{
		if (Time.time - _showTime > _existTime)
		{
			base.gameObject.SetActive(false);
		}
	}
	public void GetAttack(int life, int maxLife)
	{
		base.gameObject.SetActive(true);
		_showTime = Time.time;
		int colorValue = (int)((float)life * 1f / (float)maxLife * 100f);
		int num = _lifeColor.Keys.Where((int item) => item > colorValue).Min();
		_blood.foregroundWidget.color = _lifeColor[num];
		_blood.value = (float)life * 1f / (float)maxLife;
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
