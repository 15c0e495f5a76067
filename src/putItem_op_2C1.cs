/*
 * Variant that accepts either useItem1 or useItem2. Whichever item is put, it shows the first
 * child of itemRoot, saves the put state and, unless 不销毁道具 is set, passes the item to
 * gameSceneManager.useItem. On completion it sets 完成后要打开的OBJ to overShowOBJ1 or overShowOBJ2
 * according to the item used, then calls onOpen, so the object that opens depends on the item.
 * Start returns before filling useList when CallObj is missing, and then no item is accepted.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class putItem_op_2C1 : baseGuizi
{

    Transform click_btn;


    Transform itemRoot;
    [Tooltip("使用道具的名字")]
    public string useItem1;
    [Tooltip("使用道具的名字")]
    public string useItem2;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;
    public event EventHandler cantOPEvent;
    /// <summary>
    /// Filled in Start with the two item names; it stays empty when Start returns early.
    /// </summary>
    ArrayList useList = new ArrayList();
    public bool animPut;
    /// <summary>
    /// Assigned to 完成后要打开的OBJ before onOpen: the first when useItem1 was put, the second for
    /// useItem2.
    /// </summary>
    public GameObject overShowOBJ1;
    public GameObject overShowOBJ2;


    void Start()
    {
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click);
        // GetOBJ runs after the click handler is hooked, and a missing CallObj ends Start before
        // useList is filled.
        GetOBJ();
        if (!CallObj)
        {
            Debug.LogWarning("请添加场景");
            return;
        }

        useList.Add(useItem1);
        useList.Add(useItem2);
    }
    bool canUseItem()
    {
        Transform go = PanelManager.GetInstance().GetPanel(checkTrans1);
                if (getbool(go,checkbool1))
                {
                    return false;
                }
        return true;
    }
    void Click(Transform tr)
    {
        if (isOver)
            return;
        if (tr == click_btn)
        {
            GameObject goo = gameSceneManager.instance.GetSelectOBJ();
            if (goo != null && useList.Contains(goo.name))
            {

                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                        cantOPEvent();
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/" + "btnCommon");
          
                // The first child of itemRoot is shown whichever item was used.
                itemRoot.GetChild(0).gameObject.SetActive(true);
                if (animPut)
                {
                    if (itemRoot.GetChild(0).GetComponent<Image>() != null)
                    {
                        itemRoot.GetChild(0).GetComponent<Image>().DOFade(0, 0);
                        itemRoot.GetChild(0).DOScale(0, 0);
                        itemRoot.GetChild(0).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                        itemRoot.GetChild(0).GetComponent<Image>().DOFade(1, 0.3f);
                    }
                }

                if (callUseItemMethod != string.Empty)
                {
                    CallObj.gameObject.SendMessage(callUseItemMethod, goo.name);
                }
                if (!CallObj && CallObjName != string.Empty)
                {
                    Debug.LogWarning("请添加场景");
                    return;
                }


                // Records the put state under the used item's name.
                SQLManager.GetInstance().ChangePutItemState(goo.name, LevelInGame, sceneInGame, true);
                if (checkIsOk())
                {

                    // Chooses the object to open from the name of the item that completed the put.
                    if (goo.name == useItem1)
                        完成后要打开的OBJ = overShowOBJ1;
                    else if (goo.name == useItem2)
                        完成后要打开的OBJ = overShowOBJ2;
                    // With animPut set, onOpen is delayed 0.5 s so the 0.3 s pop-in can finish.
                    if (animPut)
                        timerManager.GetInstance().addTimer(0.5f, over);
                    else
                    {
                        onOpen();
                        isOver = true;
                    }
                }
                if (!不销毁道具)
                {

                    gameSceneManager.instance.useItem(goo.name, true);
                }
            }
            else if (clickEvent != null)
            {
                clickEvent();
            }
        }

    }

    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;

    }
    /// <summary>
    /// True as soon as any child of itemRoot is active; because Click has just activated the first
    /// child, every accepted put completes at once.
    /// </summary>
    bool checkIsOk()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (itemRoot.GetChild(i).gameObject.activeSelf)
                return true;

        }
        return false;
    }

    public delegate void EventHandler();
    public event EventHandler clickEvent;//定义一个无参数的公共事件
}
