/*
 * Sets the material of the object named Far from the selected level, using one material per ten
 * levels. Level 23 selects index 2, and a level past the array's end uses the last material.
 */
using UnityEngine;

/// <summary>
/// 随着关卡的改变而改变背景的材质
/// </summary>
public class ManagerBackGroundMaterial : MonoBehaviour
{
    public Material[] materials;
    public static ManagerBackGroundMaterial Instance;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        ChangeMaterial();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeMaterial()
    {
        GameObject bg = GameObject.Find("Far");
        if (null == bg)
            return;

        int level = LevelManager.Instance.SelSmallLevel;
        level /= 10;
        //一个材质配假设十个关卡
        if (level >= materials.Length)
            level = materials.Length - 1;
        bg.renderer.material = materials[level];
    }
}
