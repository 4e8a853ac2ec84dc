/*
 * Shows a health bar when the unit is hit, recolours and resizes it to the remaining life
 * fraction, and hides it five seconds after the last hit.
 */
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
		gameObject.SetActive(false);
	}
	private void Update()
	{
		// Each hit resets _showTime, so the bar stays up while hits keep coming.
		if (Time.time - _showTime > _existTime)
		{
			gameObject.SetActive(false);
		}
	}
	public void GetAttack(int life, int maxLife)
	{
		gameObject.SetActive(true);
		_showTime = Time.time;
		// The colour key is the smallest threshold above the life percentage. For example, 40 of
		// 100 life gives 40; the keys above it are 50 and 100, so 50 picks orange. With 20 of 100,
		// key 30 picks red.
		int colorValue = (int)(life * 1f / maxLife * 100f);
		int colorKey = _lifeColor.Keys.Where(item => item > colorValue).Min();
		_blood.foregroundWidget.color = _lifeColor[colorKey];
		_blood.value = life * 1f / maxLife;
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
