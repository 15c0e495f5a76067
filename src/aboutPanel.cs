/*
 * Scales an about panel in. Closing shrinks and destroys it and shows the home panel, and the
 * other button opens an external page in the browser.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;


public class aboutPanel : MonoBehaviour
{
    private Transform close_btn;
    private Transform root;
    private Transform gotoFSBOOK;

    void Awake()
    {
        close_btn = transform.Find("root/close");

        root = transform.Find("root");

        gotoFSBOOK = root.Find("btn");


        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);

        EventInterface.AddOnEvent(close_btn.gameObject, this.gameObject, "onClick");
        NewEventInterface.AddOnEvent(gotoFSBOOK, Click);
    }

    public void onClick(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });

        // The home panel is shown at once, not after the close tween, and homePanel.instance must
        // exist here.
        homePanel.instance.show();
    }

    private void Click(Transform tr)
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
}
