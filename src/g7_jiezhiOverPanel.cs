/*
 * Ending panel: on start it calls SetIsPassOver_7 and plays a sound, and after a one-second timer
 * it fades in the background and then the leave button, whose click moves to the loading scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class g7_jiezhiOverPanel : MonoBehaviour
{
    Transform bg;
    Transform text1;
    Transform text2;
    Transform leaveBtn;
	void Start () {
        GameManager.GetInstance().SetIsPassOver_7();
        bg = transform.Find("Image");
        text1 = transform.Find("Text");
        text2 = transform.Find("Text1");
        leaveBtn = transform.Find("leave");
        NewEventInterface.AddOnEvent(leaveBtn, Click, NewEventInterface.event_type.onClick);
        audioManager.GetInstance().PlaySoundEffect("music/shot1");
        timerManager.GetInstance().addTimer(1, show);
    }
    void show(int id,object obj) 
    {
        audioManager.GetInstance().PlaySoundEffect("music/shot");
        // OnKill runs when the 3 s fade finishes or is killed, so the leave button and tip 11
        // appear only after it.
        bg.GetComponent<Image>().DOFade(1, 3).OnKill(()=> {
            leaveBtn.gameObject.SetActive(true);
            GameManager.GetInstance().showTip(11);
            leaveBtn.GetComponent<Image>().DOFade(1, 3);
        });
    }

    private void Click(Transform tr) {
        // Nothing happens while no ad_script instance exists; otherwise the banner is hidden and
        // cur_level is set to 122 before the async load of the loading scene.
        if (ad_script.instance==null)
        {
            return;
        }
        ad_script.GetInstance().hiedBanner();
        GameManager.cur_level = 122;
        Application.LoadLevelAsync("loading");
    }
}
