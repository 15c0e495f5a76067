/*
 * Receives inventory items on a drop spot: clicking the click button while a listed item is
 * selected shows the matching child of itemRoot, stores it as put in SQLManager, and may pass the
 * item name to the scene object. Once every child of itemRoot is active, onOpen runs and isOver
 * blocks further clicks. Start restores earlier placements from the same stored state, so each
 * name in useItems must also be a child name under itemRoot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class g7_putItem_op : baseGuizi
{
    Transform click_btn;
    Transform itemRoot;
    [Tooltip("使用道具的名字")]
    public string useItems;
    [Tooltip("使用的道具所包含的字符串")]
    public string callUseItemMethod;
    ArrayList useList = new ArrayList();
    [Tooltip("使用道具后不销毁道具")]
    public bool 不销毁道具;
    [Tooltip("使用道具后不销毁道具")]
    public bool isOver;
    public event EventHandler clickEvent;
    public event EventHandler cantOPEvent;
    public bool putFlyAnim;
    public bool animPut;
    void Start()
    {
        GetOBJ();
        itemRoot = transform.Find("itemRoot");
        click_btn = transform.Find("click");
        NewEventInterface.AddOnEvent(click_btn, Click, NewEventInterface.event_type.onClick);
        // useItems is comma separated; empty entries from doubled or trailing commas are still
        // added to useList but skipped for the restore, so "a,,b" restores only a and b.
        string[] allItem = useItems.Split(',');
        for (int i = 0; i < allItem.Length; i++)
        {
            useList.Add(allItem[i]);
            if (allItem[i]!=string.Empty)
            {
                if (SQLManager.GetInstance().GetPutItemState(allItem[i], LevelInGame, sceneInGame))
                {
                    itemRoot.Find(allItem[i]).gameObject.SetActive(true);
                }
            }
        }
        if (CallObj==null)
        {
            Debug.LogWarning("请添加场景");
            return;
        }
       
    }

    bool canUseItem()
    {
        Transform txTr = PanelManager.GetInstance().GetPanel(checkTrans1);
        if (getbool(txTr,checkbool1))
        {
            return false;
        }
        return true;
    }
    private void Click(Transform tr)
    {
        // isOver is public, so setting it beforehand also disables the spot.
        if (isOver)
        {
            return;
        }
        if (tr == click_btn)
        {
            GameObject Select = gameSceneManager.instance.GetSelectOBJ();
            // With no selection, or a selected item outside useList, clickEvent is raised instead;
            // a listed item refused by GetCanOp raises cantOPEvent and changes nothing.
            if (Select!=null && useList.Contains(Select.name))
            {
                if (!GetCanOp())
                {
                    if (cantOPEvent != null)
                    {
                        cantOPEvent();
                    }
                    return;
                }
                audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
                // These two item names also open their ending panels under Canvas_ui/Root before
                // the normal placement runs.
                if (Select.name=="g7_qiang")
                {

                    PanelManager.GetInstance().LoadOther("Prefabs/public/ShotOver", GameObject.Find("Canvas_ui/Root").transform);
                }
                else if (Select.name=="g_jiezhi")
                {
                    PanelManager.GetInstance().LoadOther("Prefabs/public/jiezhiOver", GameObject.Find("Canvas_ui/Root").transform);
                }
                // Fly mode shows the placed item after the 0.5 s flight, and the completion check
                // is done in showPutItem.
                if (putFlyAnim)
                {
                    // The clone is made from the selected item's daoju child, moved under this
                    // object keeping its local values, and flown to the click button's local
                    // position; it is destroyed when the move ends.
                    Transform tr1 = Select.transform.Find("daoju");
                    Transform ItemClone = Instantiate(tr1, tr1.position, tr1.rotation, uiManager.instance.transform);
                    ItemClone.SetParent(transform, false);
                    timerManager.GetInstance().addTimer(0.5f, showPutItem, itemRoot.Find(Select.name));
                    ItemClone.DOLocalMove(click_btn.localPosition, 0.5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                }
                else
                {
                    itemRoot.Find(Select.name).gameObject.SetActive(true);
                    // animPut pops the shown item in: it becomes transparent and zero-sized at
                    // once, then returns to full over 0.3 s with an overshooting ease.
                    if (animPut)
                    {
                        if (itemRoot.Find(Select.name).GetComponent<Image>() != null)
                        {
                            itemRoot.Find(Select.name).GetComponent<Image>().DOFade(0, 0);
                            itemRoot.Find(Select.name).DOScale(0, 0);
                            itemRoot.Find(Select.name).DOScale(1, 0.3f).SetEase(Ease.OutBack);
                            itemRoot.Find(Select.name).GetComponent<Image>().DOFade(1, 0.3f);
                        }
                    }
                }

                // Sends the item name to the scene object, when there is one.
                if (callUseItemMethod != string.Empty && CallObj != null)
                {
                    CallObj.gameObject.SendMessage(callUseItemMethod, Select.name);
                }
                SQLManager.GetInstance().ChangePutItemState(Select.name, LevelInGame, sceneInGame, true);
                // Without the fly, completion is checked right away; with animPut, onOpen waits
                // 0.5 s so the 0.3 s pop-in can finish first.
                if (!putFlyAnim)
                {

                    if (checkIsOk())
                    {
                        if (animPut)
                        {
                            timerManager.GetInstance().addTimer(0.5f, over);
                        }
                        else
                        {
                            onOpen();
                            isOver = true;
                        }
                    }
                }
                // Unless 不销毁道具 is set, the item is removed from the inventory, even when the spot
                // has just become complete.
                if (!不销毁道具)
                {
                    gameSceneManager.instance.useItem(Select.name, true);
                }
                if (CallObj == null && CallObjName != string.Empty)
                {
                    Debug.LogWarning("请添加场景");
                    return;
                }
            }
            else
            {
                if (clickEvent != null)
                {
                    clickEvent();
                }
            }
        }
    }
    void showPutItem(int id,object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);
        if (animPut)
        {
            if (tr.GetComponent<Image>() != null)
            {
                tr.GetComponent<Image>().DOFade(0, 0);
                tr.DOScale(0, 0);
                tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
                tr.GetComponent<Image>().DOFade(1, 0.3f);
            }
        }
        // In fly mode this is the only completion check; the 0.3 s delay under animPut matches the
        // pop-in that has just started.
        if (checkIsOk())
        {
            if (animPut)
            {
                timerManager.GetInstance().addTimer(0.3f, over);
            }
            else
            {
                onOpen();
                isOver = true;
            }
        }
    }

    void over(int ID,object obj)
    {
        onOpen();
        isOver = true;
    }
    /// <summary>
    /// Complete only when every itemRoot child is active, so an itemRoot with no children counts as
    /// complete at once.
    /// </summary>
    private bool checkIsOk() 
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            if (!itemRoot.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Declared inside the class, so clickEvent and cantOPEvent use this parameterless delegate
    /// instead of System.EventHandler and are raised with no arguments.
    /// </summary>
    public delegate void EventHandler();
}
