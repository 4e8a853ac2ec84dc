/*
 * The preview's talk bubble, on the PreviewManager object. Scene fields: bubble (the bubble's root, tapped
 * to go on) and label (its text). showDialog puts the bubble on the target and shifts it by the offset,
 * in the units of the bubble's parent; a tap hides it and lets the preview run its next row.
 */
using UnityEngine;

public class TextManager : MonoBehaviour
{
	public GameObject bubble;
	public UILabel label;

	void Awake()
	{
		UIEventListener.Get(bubble).onClick = delegate(GameObject obj)
		{
			hide();
			PreviewManager.GetInstance().Next_Step = PreviewManager.STEP.NEXT;
		};
	}

	public void hide()
	{
		bubble.SetActive(false);
	}

	public void showDialog(GameObject target, string text, int offsetX, int offsetY, int fontSize)
	{
		bubble.SetActive(true);
		bubble.transform.position = target.transform.position;
		bubble.transform.localPosition += new Vector3(offsetX, offsetY, 0);
		label.text = text;
		label.fontSize = fontSize;
	}
}
