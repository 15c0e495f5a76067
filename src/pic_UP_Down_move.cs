/*
 * Runs a slider lock of up to five sliders whose current values are held in lock1 to lock5. Start
 * finds the sliders under "op", hooks each one to Click1 and moves each to the height for its
 * starting value without sound. Each click steps that slider's value up or down, bouncing between
 * 0 and levelCount-1. changePassWord then tweens the slider to the matching targetPos height and
 * compares the first btnCount values with ans1 to ans5. When all of them match, checkOpen asks
 * GetCanOp and, if allowed, calls onOpen and stops further input.
 */
using System.Runtime.Serialization.Formatters.Binary;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;


public class pic_UP_Down_move : baseGuizi
{
    Transform btn_return;
    Transform showItemGet;
    Transform item1;
    Transform openRoot;

    Transform item_btn1;
    Transform item_btn2;
    Transform item_btn3;
    Transform item_btn4;
    Transform item_btn5;
    /// <summary>
    /// Only the values 1 to 5 are checked in changePassWord; any other value never reaches
    /// checkOpen.
    /// </summary>
    public int btnCount;//按钮数量
    /// <summary>
    /// Slider values run from 0 to levelCount-1, but changePassWord has heights for 0 to 4 only, so
    /// a value of 5 or more moves the slider to local y 0.
    /// </summary>
    public int levelCount;// 关卡数量

    /// <summary>
    /// Current value of each slider: set in the Inspector as the start position and changed by
    /// Click1.
    /// </summary>
    public int lock1;
    public int lock2;
    public int lock3;
    public int lock4;
    public int lock5;

    /// <summary>
    /// Local y heights for the values 0 to 4 in order, chosen by the switch in changePassWord.
    /// </summary>
    public float targetPos1;
    public float targetPos2;
    public float targetPos3;
    public float targetPos4;
    public float targetPos5;

    /// <summary>
    /// Required value for each slider; only the first btnCount of them are compared.
    /// </summary>
    public int ans1;
    public int ans2;
    public int ans3;
    public int ans4;
    public int ans5;

    /// <summary>
    /// Set only after onOpen has run; from then on Click1 ignores every click.
    /// </summary>
    bool isOpen = false;//开过门没有
    /// <summary>
    /// While a flag is false, clicks raise that slider's value; once the value passes the top, the
    /// flag turns true and clicks lower it.
    /// </summary>
    private bool up1 = false;//false向上移动
    private bool up2 = false;
    private bool up3 = false;
    private bool up4 = false;
    private bool up5 = false;
    void Start()
    {
        item_btn1 = transform.Find("op/1");
        item_btn2 = transform.Find("op/2");
        item_btn3 = transform.Find("op/3");
        item_btn4 = transform.Find("op/4");
        item_btn5 = transform.Find("op/5");
        openRoot = transform.Find("openRoot");


        //按钮事件初始化
        if (item_btn1!=null)
        {
            // The handler is named by the string "Click1", which has to stay equal to this
            // method's name.
            EventInterface.AddOnEvent(item_btn1.gameObject, this.gameObject, "Click1");
            
            // Passing false skips the click sound, but the answer check still runs, so sliders
            // that start on the answer can open the lock during Start.
            changePassWord(item_btn1.gameObject, lock1, false);
        }
        if (item_btn2 != null)
        {
            EventInterface.AddOnEvent(item_btn2.gameObject, this.gameObject, "Click1");
            changePassWord(item_btn2.gameObject, lock2, false);
        }
        if(item_btn3!=null)
        {
            EventInterface.AddOnEvent(item_btn3.gameObject, this.gameObject, "Click1");
            changePassWord(item_btn3.gameObject, lock3, false);
        }
        if (item_btn4 != null)
        {
            EventInterface.AddOnEvent(item_btn4.gameObject, this.gameObject, "Click1");
            changePassWord(item_btn4.gameObject, lock4, false);
        }
        if (item_btn5 != null)
        {
            EventInterface.AddOnEvent(item_btn5.gameObject, this.gameObject, "Click1");
            changePassWord(item_btn5.gameObject, lock5, false);
        }
    }
    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="go"></param>
    public void Click1(GameObject go)
    {
        if (isOpen)
        {
            return;
        }

        Transform tr = go.transform;
        if (tr == item_btn1)
        {
            // Worked case with levelCount 5, starting at 0: clicks give 1, 2, 3, 4, then 5. That
            // equals levelCount, so it becomes 3 with up1 true; then come 2, 1, 0, then -1, which
            // becomes 1 with up1 false. The value bounces between 0 and 4 without repeating an
            // end.
            if (up1)
            {
                lock1--;
                if(lock1==-1)
                {
                    lock1=1;
                    up1 = false;
                }
            }
            else
            {
                lock1++;
                if (lock1 == levelCount)
                {
                    lock1 = levelCount-2;
                    up1 = true;
                }
            }
            // Moves the slider and re-checks the whole lock; the same step pattern repeats below
            // for sliders 2 to 5.
            changePassWord(go, lock1);
        }
        else if (tr == item_btn2)
        {
            if (up2)
            {
                lock2--;
                if (lock2 == -1)
                {
                    lock2 = 1;
                    up2 = false;
                }
            }
            else
            {
                lock2++;
                if (lock2 == levelCount)
                {
                    lock2 = levelCount - 2;
                    up2 = true;
                }
            }
            changePassWord(go, lock2);
        }
        else if (tr == item_btn3)
        {
            if (up3)
            {
                lock3--;
                if (lock3 == -1)
                {
                    lock3 = 1;
                    up3 = false;
                }
            }
            else
            {
                lock3++;
                if (lock3 == levelCount)
                {
                    lock3 = levelCount - 2;
                    up3 = true;
                }
            }
            changePassWord(go, lock3);
        }
        else if (tr == item_btn4)
        {
            if (up4)
            {
                lock4--;
                if (lock4 == -1)
                {
                    lock4 = 1;
                    up4 = false;
                }
            }
            else
            {
                lock4++;
                if (lock4 == levelCount)
                {
                    lock4 = levelCount - 2;
                    up4 = true;
                }
            }
            changePassWord(go, lock4);
        }
        else if (tr == item_btn5)
        {
            if (up5)
            {
                lock5--;
                if (lock5 == -1)
                {
                    lock5 = 1;
                    up5 = false;
                }
            }
            else
            {
                lock5++;
                if (lock5 == levelCount)
                {
                    lock5 = levelCount - 2;
                    up5 = true;
                }
            }
            changePassWord(go, lock5);
        }
    }
    /// <summary>
    /// 改变密码
    /// </summary>
    /// <param name="go"></param>
    void changePassWord(GameObject go,int numb,bool audio=true)
    {
        
        // Stays 0 when numb has no case, so unlisted values tween to local y 0.
        float targetPos = 0;
        switch (numb)
        {
            case 0:
                targetPos = targetPos1;
                break;
            case 1:
                targetPos = targetPos2;
                break;
            case 2:
                targetPos = targetPos3;
                break;
            case 3:
                targetPos = targetPos4;
                break;
            case 4:
                targetPos = targetPos5;
                break;
        }

        // A 0.3 second DOTween move on local y only; x and z are kept.
        go.transform.DOLocalMoveY(targetPos, 0.3f);

        if (audio)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        }
        // Reads the shared lock fields rather than numb, so every call checks the whole lock and
        // not just the slider that moved.
        if (btnCount == 1)
        {
            if (lock1 == ans1)
            {
                checkOpen();

            }
        }
        else if (btnCount==2)
        {
            if (lock1 == ans1 && lock2 == ans2)
            {
                checkOpen();
            }
        }
        else if (btnCount == 3)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3)
            {
                checkOpen();
            }
        }
        else if (btnCount == 4)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4)
            {
                checkOpen();
            }
        }
        else if (btnCount == 5)
        {
            if (lock1 == ans1 && lock2 == ans2 && lock3 == ans3 && lock4 == ans4 && lock5 == ans5)
            {
                checkOpen();
            }
        }
    }
    void checkOpen()
    {
        // If GetCanOp refuses, isOpen stays false and a later matching click tries again.
        if (GetCanOp())
        {
            onOpen();
            isOpen = true;
        }
    }
}
