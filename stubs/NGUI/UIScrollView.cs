/* Stands in for NGUI's UIScrollView: ResetPosition scrolls back to the start. */
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar horizontalScrollBar;

    public void ResetPosition()
    {
        if (horizontalScrollBar != null)
        {
            horizontalScrollBar.value = 0f;
        }
    }
}
