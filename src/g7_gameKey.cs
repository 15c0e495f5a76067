/*
 * Manages a set of key slots: each child of the key transform can show a key, which the player can
 * take into the inventory or return by using the matching item on that slot. Taken and put-back
 * states are read from and written to SQLManager for this level and scene, and Start rebuilds the
 * visible keys from them. CanGetKey lets only one key be out at a time: taking a key clears it and
 * returning one sets it again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g7_gameKey : baseGuizi
{

    Transform keyRoot;
    bool CanGetKey;
    void Start()
    {
        keyRoot = transform.Find("key");
        int num = 0;
        for (int i = 0; i < keyRoot.childCount; i++)
        {
            GameObject item = keyRoot.GetChild(i).gameObject;
            EventInterface.AddOnEvent(item, gameObject, "Click1");
           bool isPutBack = SQLManager.GetInstance().GetPutItemState(item.name, LevelInGame, sceneInGame);
            bool isTaken = SQLManager.GetInstance().GetGetItemState(item.name, LevelInGame);
            // Slot index 1 is never counted or switched on here; every other slot shows its key
            // when untaken, or when taken and put back, while a taken key that was not returned is
            // hidden.
            if (!isTaken)
            {
                if (i!=1)
                {
                    num++;
                    item.transform.Find("key").gameObject.SetActive(true);
                }
            
            }
            else 
            {
                if (isPutBack)
                {
                    if (i != 1)
                    {
                        num++;
                        item.transform.Find("key").gameObject.SetActive(true);
                    }
                }
                else 
                {
                    item.transform.Find("key").gameObject.SetActive(false);
                }
            }
        }
        // Taking is enabled at start only when exactly eight slots show keys; with nine slots,
        // that means every slot except index 1 holds its key.
        if (num==8)
        {
            CanGetKey = true;
        }
    }

    void check() 
    { 

    }

    private void Click1(GameObject go) 
    {
        // A visible key is taken only while CanGetKey is set, otherwise tip 6 is shown. Taking
        // hides the key, hands the slot's item child to the inventory, and records it as taken and
        // not put back.
        if (go.transform.Find("key").gameObject.activeSelf)
        {
            if (!CanGetKey)
            {
                GameManager.GetInstance().showTip(6);
                return;
            }
            go.transform.Find("key").gameObject.SetActive(false);
            gameSceneManager.instance.getItem(go.transform.Find("item"), go.name, false);
            SQLManager.GetInstance().ChangeGetItemState(go.name, LevelInGame, true);
            SQLManager.GetInstance().ChangePutItemState(go.name, LevelInGame, sceneInGame, false);
            CanGetKey = false;
        }
        else
        {
            GameObject SelectObj = gameSceneManager.instance.GetSelectOBJ();
            if (SelectObj!=null)
            {
                // Returning needs the selected item to have the slot's name: a copy of its daoju
                // child flies to the slot for 0.5 s and is destroyed when the tween ends, while a
                // timer reveals the key at that same moment.
                if (SelectObj.name == go.name)
                {
                    Transform tr = SelectObj.transform.Find("daoju");
                    Transform ItemClone = Instantiate(tr, tr.position, tr.rotation, uiManager.instance.transform);
                    ItemClone.SetParent(transform, false);
                  timerManager.GetInstance().addTimer(0.5f, showPutItem, go.transform.Find("key"));
                    ItemClone.DOLocalMove(go.transform.localPosition, 0.5f).OnKill(() =>
                    {
                        DestroyObject(ItemClone.gameObject);
                    });
                    SQLManager.GetInstance().ChangePutItemState(SelectObj.name, LevelInGame, sceneInGame, true);
                    SQLManager.GetInstance().ChangeGetItemState(go.name, LevelInGame, false);
                    gameSceneManager.instance.useItem(SelectObj.name, true);
                    CanGetKey = true;
                }
            }
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
    }

    /// <summary>
    /// Pops the revealed key in: it is made transparent and scaled to zero at once, then scaled and
    /// faded back to full over 0.3 s.
    /// </summary>
    private void showPutItem(int id, object tr1)
    {
        Transform tr = (Transform)tr1;
        tr.gameObject.SetActive(true);
        if (tr.GetComponent<Image>()!=null)
        {
            tr.GetComponent<Image>().DOFade(0, 0);
            tr.DOScale(0, 0);
            tr.DOScale(1, 0.3f).SetEase(Ease.OutBack);
            tr.GetComponent<Image>().DOFade(1, 0.3f);
        }
    }
}
