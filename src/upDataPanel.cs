/*
 * Update prompt that shows the current and newest version numbers stored by WX_ZFB_PayManager.
 * Either button closes it, and the ok button also opens the manager's update URL.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class upDataPanel : MonoBehaviour
{
    private Transform close_btn1;

    private Transform updata_btn;

    private Transform root;
    private Text Tatilmessage;
    private Text messageText;

    public Text tipText;

    private void Awake()
    {
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/no");
        updata_btn = transform.Find("root/ok");

        Tatilmessage = transform.Find("root/message1").GetComponent<Text>();
        messageText = transform.Find("root/message").GetComponent<Text>();

        NewEventInterface.AddOnEvent(close_btn1, onClick, "onClick");
        NewEventInterface.AddOnEvent(updata_btn, onClick, "onClick");
        // Uses values from the manager's version check; with versions 3 and 4 it reads
        // "当前版本：3-->最新版本：4".
        messageText.text = "当前版本：" + WX_ZFB_PayManager.GetInstance().Version + "-->最新版本：" + WX_ZFB_PayManager.GetInstance().NewVersion;
    }

    public void showMessage(string tatil, string message)
    {
        Tatilmessage.text = tatil;
        messageText.text = message;
    }

    public void onClick(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // The close tween starts for both buttons; only the update button also opens the URL
        // below.
        root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
        if (tr == updata_btn)
        {
            print(WX_ZFB_PayManager.GetInstance().updataURL);
            // Trim removes whitespace, such as the carriage return that splitting the downloaded
            // file on '\n' can leave.
            Application.OpenURL(WX_ZFB_PayManager.GetInstance().updataURL.Trim());
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
