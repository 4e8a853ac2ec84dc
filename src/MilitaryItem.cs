/*
 * One unit entry of the editor's MilitaryMenu: the label with the unit's count and its icon.
 */
using UnityEngine;

public class MilitaryItem : MonoBehaviour
{
    public UILabel count;
    public UISprite icon;
}
