/* Stands in for NGUI's UIInput: the label that shows the typed text. */
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
}
