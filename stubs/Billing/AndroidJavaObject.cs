/* Stands in for Unity's AndroidJavaObject: the phone's current activity and its pay SDK. An order is
 * answered unpaid ("0") to "Main".OnPayBack, only once the SDK has been prepared. */
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private static bool _payPrepared;

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)new AndroidJavaObject();
            }
            return default(FieldType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (methodName == "Static_InitIAppPayPrepare")
            {
                _payPrepared = true;
            }
            else if (methodName == "Static_Order" && _payPrepared)
            {
                GameObject main = GameObject.Find("Main");
                if (main != null)
                {
                    main.SendMessage("OnPayBack", "0");
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
