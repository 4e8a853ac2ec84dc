/*
 * Tracks the highest unlocked level in PlayerPrefs and the level currently chosen. ActiveLevel
 * only ever rises, because its setter ignores any value not above the stored one.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    int mSmallLevel = 0;

    int maxlevel = 39;

    void Awake()
    {
        Instance = this;
    }

    public int ActiveLevel
    {
        set
        {//除已通关外，不能修改
            if (value > PlayerPrefs.GetInt("AC_Small_Level", 0))
                PlayerPrefs.SetInt("AC_Small_Level", value);
        }
        get
        {
            return PlayerPrefs.GetInt("AC_Small_Level", 0);
        }
    }

    public int SelSmallLevel
    {
        set
        {
            mSmallLevel = value;
        }
        get
        {
            return mSmallLevel;
        }
    }

    public int GetMaxLevel()
    {
        return maxlevel;
    }

    public void PassLevel()
    {
        // The next level unlocks only when the chosen level is at least the highest unlocked and
        // below 39. With ActiveLevel 5, passing level 5 unlocks 6, replaying 3 changes nothing,
        // and passing 39 unlocks nothing further.
        if ((SelSmallLevel >= ActiveLevel) && (SelSmallLevel < maxlevel))
        {
            ActiveLevel = SelSmallLevel + 1;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
