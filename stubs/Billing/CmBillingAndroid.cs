/* Stands in for the billing SDK's CmBillingAndroid: answers through SendMessage to the named object.
 * A payment is answered "0" (not paid); only a test may install testAnswer to answer otherwise. */
using System;
using UnityEngine;

public class CmBillingAndroid
{
    private static CmBillingAndroid _instance;

    public static CmBillingAndroid Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CmBillingAndroid();
            }
            return _instance;
        }
    }

    // Set by tests only: pay code -> result.
    public Func<string, string> testAnswer;

    public void InitializeApp()
    {
    }

    public void DoBilling(bool useSms, bool isRepeated, string payCode, string extra, string objectName, string methodName)
    {
        Answer(objectName, methodName, testAnswer != null ? testAnswer(payCode) : "0");
    }

    public void ExitWithCallback(string objectName, string methodName)
    {
        Answer(objectName, methodName, "1");
    }

    private static void Answer(string objectName, string methodName, string result)
    {
        GameObject receiver = GameObject.Find(objectName);
        if (receiver != null)
        {
            receiver.SendMessage(methodName, result);
        }
    }
}
