/*
 * Turns on the first count of three star objects; a count above 3 shows all of them and 0 or below
 * shows none, and winStars needs at least three entries.
 */
using UnityEngine;

public class BattleStatisticStar : MonoBehaviour {

    public GameObject[] winStars;

    public void SetCount(int count)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < count)
            {
                winStars[i].SetActive(true);
            }
            else
            {
                winStars[i].SetActive(false);
            }
        }
    }
}
