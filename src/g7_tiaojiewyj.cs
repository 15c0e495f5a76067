/*
 * Click-through dial: each press of btn turns it further, raises the opacity of the item image and
 * changes which child is shown, and the fourth press calls onOpen and starts the count over.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class g7_tiaojiewyj : baseGuizi {
    Transform rotateBtn;
    Transform ima;//图片的位置
    int numb;
    void Start()
    {
        rotateBtn = transform.Find("btn");
        ima = transform.Find("item");
        NewEventInterface.AddOnEvent(rotateBtn, click, NewEventInterface.event_type.onClick);
    }
    void show(int numb)
    {
        for (int i = 0; i < ima.childCount; i++)
        {
            ima.GetChild(i).gameObject.SetActive(false);
        }
        if (numb == 1)
        {
            return;
        }
        ima.Find(numb - 1 + string.Empty).gameObject.SetActive(true);
    }
    private void click(Transform tr)
    {
        // Worked through: presses 1 to 4 give 20, 40, 60 and 80 degrees and alpha 0.2 to 0.8;
        // press 1 hides every child, and presses 2 to 4 show the children named "1" to "3".
        numb++;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        tr.DOLocalRotate(new Vector3(0, 0, 20 * numb), 0.2f);
        ima.GetComponent<Image>().DOFade(0.2f * numb, 0.2f);
        show(numb);
        if (numb >= 4)
        {
            numb = 0;
            onOpen();
        }
    }
}
