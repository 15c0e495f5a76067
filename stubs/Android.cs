// Stand-in for the device's Java side (AndroidJavaClass/AndroidJavaObject and the game's activity).
// Its answers come back as the Java side sends them (UnitySendMessage): on the next frame, to the
// object "WX_ZFB_PayManager". Payments answer unpaid unless a test's own call says otherwise.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Answer(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Answer(methodName, args);
            return typeof(ReturnType) == typeof(string) ? (ReturnType)(object)string.Empty : default(ReturnType);
        }

        static void Answer(string methodName, object[] args)
        {
            Debug.Log("AndroidJavaObject.Call " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
            switch (methodName)
            {
                case "getVersion":
                    Send("onReqGetVersion", AndroidStandIn.VersionCode.ToString());
                    break;
                case "getPayWeiXin":
                    Send("PayResult_WX", AndroidStandIn.TakePayment() ? "SUCCESS" : "NOTPAY");
                    break;
                case "Alipay":
                    // Alipay(body, productId, price)
                    if (AndroidStandIn.TakePayment())
                    {
                        Send("PayResult_ZFB", (string)args[1]);
                    }
                    else
                    {
                        Send("PayFail", "支付被取消");
                    }
                    break;
                case "reqOrderQuery":
                    // No paid order is found, so the Java side sends nothing.
                    break;
                default:
                    Debug.LogWarning("AndroidJavaObject.Call: the activity has no method " + methodName);
                    break;
            }
        }

        static void Send(string methodName, string message)
        {
            UnityHost.NextFrame(() =>
            {
                GameObject go = GameObject.Find("WX_ZFB_PayManager");
                if (go == null)
                {
                    Debug.LogWarning("UnitySendMessage: object WX_ZFB_PayManager not found");
                    return;
                }
                go.SendMessage(methodName, message);
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        // "currentActivity" (of com.unity3d.player.UnityPlayer) is the game's activity.
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (fieldName == "currentActivity")
            {
                return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            }
            Debug.LogWarning("AndroidJavaClass.GetStatic: " + className + " has no field " + fieldName);
            return default(FieldType);
        }
    }

    /// <summary>Test-only: the device's app version code and whether the next payment goes through. Reset by UnityHost.Reset.</summary>
    public static class AndroidStandIn
    {
        public static int VersionCode = 1;
        static bool payNext;

        static AndroidStandIn()
        {
            UnityHost.AddResetAction(() =>
            {
                VersionCode = 1;
                payNext = false;
            });
        }

        // The next WeChat or Alipay payment succeeds (once).
        public static void SucceedNextPayment()
        {
            payNext = true;
        }

        internal static bool TakePayment()
        {
            bool paid = payNext;
            payNext = false;
            return paid;
        }
    }
}
