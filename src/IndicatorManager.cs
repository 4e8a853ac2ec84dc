/*
 * Shows a range indicator for the selected tower and hides it one second after the selection is
 * cleared. Awake clones the circle, cone and rectangle prefabs under this object and stores the
 * static instance used by SelectTower and ClearSelectedTower, so those calls need Awake to have
 * run. Selecting hides the shapes, shows the one chosen by the tower's indicator type and pushes
 * clearTime far ahead. Clearing only stamps the current time, and Update hides every shape once
 * more than a second has passed.
 */
using UnityEngine;

public class IndicatorManager : MonoBehaviour
{
    public Transform rangeIndicator;
    public Transform rangeIndicatorCone;
    public Transform rangeIndicatorRect;

    private GameObject rangeIndicatorObj;
    private GameObject rangeIndicatorConeObj;
    private GameObject rangeIndicatorRectObj;

    static IndicatorManager instance;


    ViewBlock selectedTower = null;
    /// <summary>
    /// Update compares this time with Time.time. While a tower is selected it holds a far-future
    /// value, so the timeout cannot fire.
    /// </summary>
    float clearTime = 0.0f;

    public static IndicatorManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;

        if (rangeIndicator)
        {
            rangeIndicator = (Transform)Instantiate(rangeIndicator);
            rangeIndicator.parent = transform;
            rangeIndicatorObj = rangeIndicator.gameObject;
        }
        if (rangeIndicatorCone)
        {
            rangeIndicatorCone = (Transform)Instantiate(rangeIndicatorCone);
            rangeIndicatorCone.parent = transform;
            rangeIndicatorConeObj = rangeIndicatorCone.gameObject;
        }
        if (rangeIndicatorRect)
        {
            rangeIndicatorRect = (Transform)Instantiate(rangeIndicatorRect);
            rangeIndicatorRect.parent = transform;
            rangeIndicatorRectObj = rangeIndicatorRect.gameObject;
        }

        ClearSelectedTower();
    }



    public static void ClearSelectedTower()
    {
        IndicatorManager.instance._ClearSelectedTower();
    }

    public void _ClearSelectedTower()
    {
        clearTime = Time.time;
    }

    public static void SelectTower(ViewBlock tower)
    {
        IndicatorManager.instance._SelectTower(tower);
    }

    public void _SelectTower(ViewBlock tower)
    {
        // Clearing first means a null tower still starts the hide timeout for the current
        // selection.
        _ClearSelectedTower();
        if (tower == null)
            return;

        selectedTower = tower;
        clearTime = 1048575f;
        rangeIndicatorObj.SetActive(false);
        rangeIndicatorConeObj.SetActive(false);
        rangeIndicatorRectObj.SetActive(false);

        // The tower's model is cast to ModelCoreDefense, and its searchRadius sizes the shape.
        ModelCoreDefense dm = selectedTower.MyModel as ModelCoreDefense;
        float range = dm.searchRadius;

        if (dm.indicatorType == 1)
        {
            rangeIndicator.position = tower.firePos.position;
            // Scale is the diameter. A search radius of 3 gives a 6 by 6 circle centred on the
            // fire point.
            rangeIndicator.localScale = new Vector3(range * 2, range * 2, 1);
            rangeIndicator.gameObject.SetActive(true);
        }
        else if (dm.indicatorType == 2)
        {
            rangeIndicatorCone.position = tower.firePos.position;
            rangeIndicatorCone.localScale = new Vector3(range * 2, range * 2, 1);
            rangeIndicatorCone.gameObject.SetActive(true);
        }
        else if (dm.indicatorType == 3 || dm.indicatorType == 4)
        {
            // Type 3 places the rectangle to the left of the fire point and type 4 to the right.
            // With range 4 and type 3, the centre sits 2 units left of firePos, so a width of 4
            // spans from 4 units left up to the fire point. Its height is attackHeight, centred on
            // the tower's own y.
            float dir = dm.indicatorType == 3 ? 1 : -1;

            rangeIndicatorRect.position = new Vector3(tower.firePos.position.x - range / 2 * dir, tower.transform.position.y, tower.transform.position.z);
            rangeIndicatorRect.localScale = new Vector3(range, dm.attackHeight, 1);
            rangeIndicatorRect.gameObject.SetActive(true);
        }
    }

    public static void TowerScanAngleChanged(ViewDefense tower)
    {
    }

    void Update()
    {
        // A reselection within the second pushes clearTime far ahead again, which keeps the shapes
        // shown. When they are hidden, they are re-parented under this object.
        if (selectedTower != null && Time.time - clearTime > 1.0f)
        {
            selectedTower = null;
            rangeIndicatorObj.SetActive(false);
            rangeIndicatorConeObj.SetActive(false);
            rangeIndicatorRectObj.SetActive(false);
            rangeIndicator.parent = transform;
            rangeIndicatorCone.parent = transform;
            rangeIndicatorRect.parent = transform;

        }
    }
}
