/*
 * Advertising notice popup that scales in and fills its texts from otherInfo. Any of its three
 * buttons plays a sound and closes it. The buy button also shows a waiting indicator and requests
 * the "lost_ads" purchase.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class adTip : MonoBehaviour
{
    private Transform close_btn1;

    private Transform root;
    private Transform close_btn2;
    private Transform buyAD;
    private Text Tatilmessage;
    private Text messageText;

    public Text tipText;

    private void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");
        close_btn2 = transform.Find("root/ok");
        buyAD = transform.Find("root/buy");
        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        // messageText is the ok button's label, so showMessage's second argument replaces that
        // label, not a body text.
        messageText = transform.Find("root/ok/Text").GetComponent<Text>();
        Tatilmessage.text = otherInfo.getInfo(37);
        messageText.text = otherInfo.getInfo(11);

        NewEventInterface.AddOnEvent(close_btn1, Click, "onClick");
        NewEventInterface.AddOnEvent(close_btn2, Click, "onClick");
        NewEventInterface.AddOnEvent(buyAD, Click, "onClick");
    }

    /// <summary>
    /// Overwrites the texts set in Awake, so it only takes effect when called after instantiation.
    /// </summary>
    public void showMessage(string tatil, string message)
    {
        Tatilmessage.text = tatil;
        messageText.text = message;
    }

    private void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == buyAD)
        {
            GameManager.GetInstance().showWaiting(30);
            PurchaseManager.GetInstance().Buyproduct("lost_ads");
        }
        Close();
    }

    private void Close()
    {
        // Destroys the popup once the 0.3-second scale-out tween finishes and is killed.
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
