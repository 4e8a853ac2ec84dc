/*
 * Bridges Android in-app payment. Instance finds or creates the GameObject "Main" and attaches
 * this component. Init calls a static Java method on the current Unity activity with the app name,
 * id and keys; Order forwards a pay code and amount; OnPayBack hands the returned string to
 * onCallBack.
 */
using UnityEngine;
using System;

public class PayAPI : MonoBehaviour
{
    public string app_name;
    public string app_id;
    public string app_key;
    public string platp_key;

    public Action<string> onCallBack;

    private static PayAPI instance;
    public static PayAPI Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = GameObject.Find("Main");
                if (obj == null)
                {
                    obj = new GameObject("Main");
                }
                instance = obj.GetComponent<PayAPI>();
                if (instance == null)
                {
                    instance = obj.AddComponent<PayAPI>();
                }
            }
            return instance;
        }
    }

    private AndroidJavaClass mPlayer;
    private AndroidJavaObject mActivity;

    public void Init()
    {
        // Guarded by mPlayer, so repeated Init calls do nothing. Until Init has run, mActivity
        // stays null and Order does nothing.
        if (mPlayer == null)
        {
            mPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mActivity = mPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            mActivity.CallStatic("Static_InitIAppPayPrepare", app_name, app_id, app_key, platp_key);
        }
    }

    public void OnPayBack(string mesg)
    {
        if (onCallBack != null)
        {
            onCallBack(mesg);
        }
    }

    public void Order(string payCode, string money)
    {
        if (mActivity != null)
        {
            mActivity.CallStatic("Static_Order", payCode, money);
        }
    }
}
