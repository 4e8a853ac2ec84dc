/*
 * StartCount resets the fill bar and label and starts a coroutine that takes one off the count
 * each second. The coroutine shrinks the fill and turns it yellow, then red, as time runs low.
 * When the count reaches zero it raises TimeOut.
 */
using UnityEngine;
using System.Collections;
using Core.MVC;

public class Countdown : MonoBehaviour
{
    public UILabel lblNum;
    public UISprite spTime;

    private int _totalTime;
    private int _leftTime;

    public void StartCount(int totalTime)
    {
        _leftTime = totalTime;
        _totalTime = totalTime;
        spTime.fillAmount = 1f;
        spTime.color = Color.green;
        SetNum(_leftTime);
        
        StartCoroutine(Counting());
    }

    IEnumerator Counting()
    {
        while (_leftTime > 0)
        {
            yield return new WaitForSeconds(1f);
            _leftTime--;
            // Fraction of time left. For example, 60 total with 25 left gives 0.417, which turns
            // the bar yellow, and 11 left gives 0.183, which turns it red. With a total of 0 the
            // loop is skipped and TimeOut is raised at once.
            float surplustime = (float)_leftTime / _totalTime;
            spTime.fillAmount = surplustime;
            if (surplustime < 0.2f)
            {
                spTime.color = Color.red;
            }
            else if (surplustime < 0.5F)
            {
                spTime.color = Color.yellow;
            }
            SetNum(_leftTime);
        }

        NotifyManager.RaiseEvent(EventTypes.TimeOut);
    }

    void SetNum(int num)
    {
        lblNum.text = num.ToString();
    }
}
