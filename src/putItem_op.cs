/*
 * Turns a slot into a place where listed inventory items are put. Clicking the "click" child while
 * gameSceneManager has one of the comma-separated useItems selected shows the matching child under
 * itemRoot and saves the put state in SQLManager. The same click optionally messages CallObj and
 * passes the item to gameSceneManager.useItem. When every child of itemRoot is active, onOpen runs
 * and isOver is set, after a timer if animPut is set. Start restores items already put, and with
 * putFlyAnim a clone of the item flies to the button before showPutItem reveals the slot.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class putItem_op : baseGuizi
{

    Transform click_btn;


    /// <summary>
    /// Parent holding one child per accepted item name; an active child means that item has been
    /// put.
    /// </summary>
    Transform itemRoot;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
     [Tooltip("使用道具后不销毁道具")]
    public bool isOver;
    public bool putFlyAnim;
    /// <summary>
    /// Raised when a listed item is offered but GetCanOp refuses it.
    /// </summary>
    public event EventHandler cantOPEvent;
    ArrayList useList = new ArrayList();
    public bool animPut;
    void Start()
    {
        GetOBJ();
         itemRoot = transform.Find("itemRoot");

        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click);

        // An empty piece, as from "a,,b", is added to useList but skipped for the lookup. Any
        // nonempty name whose stored put state is true needs a child of that name under itemRoot.
        string[] strArr = useItems.Split(',');
        for (int i = 0; i < strArr.Length; i++)
        {
            useList.Add(strArr[i]);
            if (strArr[i] != string.Empty && SQLManager.GetInstance().GetPutItemState(strArr[i],LevelInGame,sceneInGame))
            {
                itemRoot.Find(strArr[i]).gameObject.SetActive(true);
            }
        }
    

        if (!CallObj)
        {
            Debug.LogWarning("请添加场景");
            return;
        }
    }
    /// <summary>
    /// Returns false when getbool reports checkbool1 on the panel that PanelManager returns for
    /// checkTrans1, and true otherwise.
    /// </summary>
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
        // Once the slot is completed, every click is ignored.
        if (isOver)
            return;
        if (tr == click_btn)
        {
            GameObject goo = gameSceneManager.instance.GetSelectOBJ();
            // A selected object whose name is not listed falls through to clickEvent instead.
            if (goo != null && useList.Contains(goo.name))
            {

                // A refused put shows nothing, saves nothing and keeps the item.
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                        cantOPEvent();
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/" + "btnCommon");


                if (putFlyAnim)
                {
                    Transform PItemResources = goo.transform.Find("daoju");
                    // The clone is created under the UI root, then moved under this object with
                    // its local values kept, so it tweens to the click button's local position in
                    // this object's space.
                    Transform ItemClone = Instantiate(PItemResources, PItemResources.position, PItemResources.rotation, uiManager.instance.transform);
                    ItemClone.SetParent(transform,false);
                    // This timer matches the 0.5 s flight, so the slot appears as the clone
                    // arrives.
                    timerManager.GetInstance().addTimer(0.5f, showPutItem, itemRoot.Find(goo.name));
                    // DOTween calls OnKill when the tween completes as well as when it is killed,
                    // so the clone is destroyed either way.
                    ItemClone.DOLocalMove(click_btn.localPosition, 0.5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {
                    itemRoot.Find(goo.name).gameObject.SetActive(true);
                    if (animPut)
                    {
                        if (itemRoot.Find(goo.name).GetComponent<Image>() != null)
                        {
                            // Snaps the image to transparent and zero scale, then grows and fades
                            // it in over 0.3 s with OutBack easing.
                            itemRoot.Find(goo.name).GetComponent<Image>().DOFade(0, 0);
                            itemRoot.Find(goo.name).DOScale(0, 0);
                            itemRoot.Find(goo.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                            itemRoot.Find(goo.name).GetComponent<Image>().DOFade(1, 0.3f);
                        }
                    }

                }

                if (callUseItemMethod != string.Empty && CallObj != null)
                {
                    CallObj.gameObject.SendMessage(callUseItemMethod, goo.name);
                }
                // Saved at once, even before completion, so Start shows this item again on the
                // next load.
                SQLManager.GetInstance().ChangePutItemState(goo.name, LevelInGame, sceneInGame, true);
                // With putFlyAnim the slot is not active yet, so the completion test waits for
                // showPutItem.
                if (!putFlyAnim && checkIsOk())
                {

                    // The 0.5 s delay lets the 0.3 s pop-in finish before onOpen runs.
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
        if (!CallObj && CallObjName != string.Empty)
        {
            Debug.LogWarning("请添加场景");
            return;
        }
    }
    /// <summary>
    /// Timer callback for putFlyAnim; tr1 is the itemRoot child passed when it was scheduled, and
    /// the completion test runs here instead of in Click.
    /// </summary>
    void showPutItem(int id, object tr1)
    {
        Transform item = (Transform)tr1;
        item.gameObject.SetActive(true);
        if (animPut)
        {
            if (item.GetComponent<Image>() != null)
            {
                item.GetComponent<Image>().DOFade(0, 0);
                item.DOScale(0, 0);
                item.DOScale(1, 0.3f).SetEase(Ease.OutBack);
                item.GetComponent<Image>().DOFade(1, 0.3f);
            }
        }
    

        if (checkIsOk())
        {

            // The 0.3 s delay here matches the length of the pop-in tween.
            if (animPut)
                timerManager.GetInstance().addTimer(0.3f, over);
            else
            {
                isOver = true;
                onOpen();
                
            }
        }

    }
    void over(int ID, object obj)
    {
        onOpen();
        isOver = true;
    }
    /// <summary>
    /// True only when every child of itemRoot is active; an empty itemRoot counts as complete.
    /// </summary>
    bool checkIsOk()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
                return false;

        }
        return true;
    }
    public delegate void EventHandler();
    public event EventHandler clickEvent;//定义一个无参数的公共事件
}
