/*
 * Creates a dialog from a Resources prefab, sets its text and places it at a world position. OK
 * runs the stored action and then destroys the dialog, while Cancel only destroys it. The
 * one-argument Show places it at (-100, 0, 0).
 */
using UnityEngine;
using System;

public class TwoBtnDialog : MonoBehaviour
{
    public UILabel ContentLabel;
    private Action _fun;

    public static TwoBtnDialog Show(string content,Vector3 pos)
    {
        var go = Instantiate(Resources.Load("UserInterface/Prefab/TwoBtnDialog")) as GameObject;
        var dialog = go.GetComponent<TwoBtnDialog>();
        dialog.ContentLabel.text = content;

        go.transform.position = pos;

        return dialog;
    }

    public static TwoBtnDialog Show(string explain)
    {
        return Show(explain, new Vector3(-100,0,0));
    }

    public void OnOk()
    {
        if(_fun!=null)
            _fun();
        Destroy(gameObject);
    }

    public void OnCancel()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Only one action is kept; a second call replaces the first.
    /// </summary>
    public void AddAction(Action fun)
    {
        _fun = fun;
    }

    /// <summary>
    /// Sets the x and y scale to 0.002 and z to 1.
    /// </summary>
    public void FinishAnimation()
    {
        gameObject.transform.localScale = new Vector3(0.002f, 0.002f, 1);
    }
}
