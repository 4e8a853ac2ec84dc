/*
 * Sets a reward entry's icon and a label such as "+5" for a count of 5.
 */
using UnityEngine;
using Core.MVC;

public class RewardItem : MonoBehaviour
{
    public UILabel lblCount;
    public UISprite texIcon;

    public void Init(string icon, int count)
    {
        texIcon.spriteName = icon;
        lblCount.text = string.Format("+{0}", count);
    }

}
