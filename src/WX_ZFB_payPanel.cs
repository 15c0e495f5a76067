/*
 * Purchase dialog for one product, paid by WeChat or Alipay. SetpayItem stores the product ID and
 * shows its description and price from PurchaseManager. A pay button shows a waiting indicator and
 * passes the ID and price to WX_ZFB_PayManager. Every handled click then animates the panel shut
 * and destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WX_ZFB_payPanel : MonoBehaviour
{
    private Transform root;
    private Transform WXBtn;
    private Transform ZFBBtn;
    private Transform bg;
    private Transform closeBtn;
    private string productID;
    private Text productBoby;

    private bool isclose = false;

    private void Awake()
    {
        root = transform.Find("root");
        productBoby = root.Find("tt").GetComponent<Text>();

        WXBtn = root.Find("WXBtn");
        ZFBBtn = root.Find("ZFBBtn");
        bg = root.Find("bg");
        closeBtn = root.Find("closeBtn");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        // Clicks on the panel itself, the background or the close button only reach Close.
        NewEventInterface.AddOnEvent(WXBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(ZFBBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(transform, Click, "onClick");
        NewEventInterface.AddOnEvent(bg, Click, "onClick");
        NewEventInterface.AddOnEvent(closeBtn, Click, "onClick");
    }

    /// <summary>
    /// Must run before a pay button is clicked, because Click looks up the price by this ID.
    /// </summary>
    public void SetpayItem(string productID)
    {
        this.productID = productID;
        productBoby.text = "购买信息：" + PurchaseManager.productBoby[productID] + " " + PurchaseManager.productPrice[productID] + " 元";
    }

    private void Click(Transform tr)
    {
        // Once closing starts, further taps during the 0.4-second scale-out cannot start another
        // payment.
        if (isclose)
            return;
        if (tr == WXBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            WX_ZFB_PayManager.GetInstance().BuyProduct("WX", productID, PurchaseManager.productPrice[productID], string.Empty);
        }
        else if (tr == ZFBBtn)
        {
            GameManager.GetInstance().showWaiting(30);
            // Only the Alipay path receives the description; the WeChat path builds its own in the
            // manager.
            WX_ZFB_PayManager.GetInstance().BuyProduct("ZFB", productID, PurchaseManager.productPrice[productID], PurchaseManager.productBoby[productID]);
        }
        Close();
    }

    private void Close()
    {
        isclose = true;
        // OnKill fires once the finished tween is killed, so the panel is destroyed after the
        // animation.
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }
}
