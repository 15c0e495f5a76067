/*
 * Bridges the game to payment and version-check calls on the current Android activity through one
 * persistent singleton. Awake requests the app version, and onReqGetVersion parses it and starts a
 * download whose result can open the update panel. BuyProduct starts WeChat ("WX") or Alipay
 * ("ZFB") payments. PayResult_WX, PayResult_ZFB and PayFail report outcomes with SendMessage to
 * the object and method names stored by UsePayManager, so that registration must come first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WX_ZFB_PayManager : MonoBehaviour
{
    private static WX_ZFB_PayManager Instance;
    private GameObject CallBOBJ;
    public int Version;
    public int NewVersion;
    public string updataURL;
    private string CbSuccessMethod;
    private string CbFailMethod;

    private string payProductID = string.Empty;

    /// <summary>
    /// Creates a new GameObject carrying this component only when none exists; that component's
    /// Awake also sets Instance and starts the version request.
    /// </summary>
    public static WX_ZFB_PayManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject tmp = new GameObject();
            tmp.name = "WX_ZFB_PayManager";
            Instance = tmp.AddComponent(typeof(WX_ZFB_PayManager)) as WX_ZFB_PayManager;
        }
        return Instance;
    }

    /// <summary>
    /// Every payment outcome calls one of these method names with SendMessage and a single string
    /// argument.
    /// </summary>
    public void UsePayManager(GameObject cbOBJ, string successMethod, string FailMethod)
    {
        CallBOBJ = cbOBJ;
        CbSuccessMethod = successMethod;
        CbFailMethod = FailMethod;
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        getVersion();
    }

    private void checkVersion()
    {
        StartCoroutine(UploadConfig());
    }

    private IEnumerator UploadConfig()
    {
        // Time-based query value makes the request URL differ from one second to the next.
        string random = System.DateTime.Now.ToString("yyyymmddhhmmss");
        WWW www = new WWW(GameManager.updataURL + "/" + GameManager.GameID + ".txt?v=" + random);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
        }
        else
        {
            string[] data = www.text.Split('\n');
            NewVersion = int.Parse(data[0]);
            updataURL = data[1];
            if (NewVersion > Version)
            {
                PanelManager.GetInstance().LoadOther("Prefabs/public/upDataPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
        }
    }

    private void getVersion()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("getVersion");
    }

    /// <summary>
    /// A non-numeric value is swallowed by the empty catch, so no update check runs. The parameter
    /// shadows the field, hence this.Version.
    /// </summary>
    public void onReqGetVersion(string Version)
    {
        try
        {
            this.Version = int.Parse(Version);
            checkVersion();
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Records productID for PayResult_WX's success report. Types other than "WX" or "ZFB" start no
    /// payment but still overwrite it. boby is used only by the Alipay path.
    /// </summary>
    public void BuyProduct(string type, string productID, float price, string boby = "")
    {
        payProductID = productID;

        if (type == "WX")
        {
            _PayWX(productID, price);
        }
        else if (type == "ZFB")
        {
            _PayZFB(productID, price, boby);
        }
    }

    /// <summary>
    /// Unmapped IDs fall back to the ID itself as the description.
    /// </summary>
    private string GetProductBoby(string productID)
    {
        switch (productID)
        {
            case "XX":
                return "超级大礼包";

            default:
                return productID;
        }
    }

    public void PayFail(string info)
    {
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbFailMethod, info);
        }
    }

    private void _PayWX(string productID, float price)
    {
        string productBoby = GetProductBoby(productID);
        // WeChat gets the price scaled by 100, so 6 becomes "600". Alipay receives it unscaled, as
        // "6".
        float productPrice = price * 100;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("getPayWeiXin", productBoby, productPrice + string.Empty);
    }

    /// <summary>
    /// Only "SUCCESS", "NOTPAY" and "PAYERROR" are handled; any other string produces no callback.
    /// </summary>
    public void PayResult_WX(string info)
    {
        if (info == "SUCCESS")
        {
            print(payProductID + "  购买成功！");
            if (CallBOBJ != null)
            {
                CallBOBJ.SendMessage(CbSuccessMethod, payProductID);
            }
        }
        else if (info == "NOTPAY")
        {
            PayFail("支付被取消");
        }
        else if (info == "PAYERROR")
        {
            PayFail("支付失败");
        }
    }

    private void _PayZFB(string productID, float price, string productBoby)
    {
        if (productBoby == string.Empty)
        {
            productBoby = productID;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call<string>("Alipay", productBoby, productID, price + string.Empty);
    }

    /// <summary>
    /// Forwards the raw result string to the success method without inspecting it.
    /// </summary>
    public void PayResult_ZFB(string info)
    {
        if (CallBOBJ != null)
        {
            CallBOBJ.SendMessage(CbSuccessMethod, info);
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Queries order status each time the app regains focus, whether or not a purchase was started.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("reqOrderQuery");
    }

    public void printLog(string log)
    {
        print(log);
    }
}
