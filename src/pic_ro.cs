/*
 * Runs a rotation puzzle of up to six dials, each turned about z in fixed steps of jiaodu degrees.
 * Start finds the children "1" to "6", hooks each one to Click and applies the starting step
 * counts star1 to star6 as instant rotations. Each click plays a sound, adds one step to that
 * dial, wraps it to 0 at a full turn and tweens to the new angle. check then compares the first
 * btnCount step counts with a1 to a6. A full match calls success, which gates onOpen on GetCanOp
 * and then blocks further clicks.
 */
using System.Runtime.Serialization.Formatters.Binary;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using DG.Tweening.Core;


public class pic_ro : baseGuizi
{

    public int btnCount;
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    /// <summary>
    /// Step count of each dial; the angle shown is the step count times jiaodu.
    /// </summary>
    public int star1;
    public int star2;
    public int star3;
    public int star4;
    public int star5;
    public int star6;
    /// <summary>
    /// Required step count per dial; after a wrap, a dial can only reach values from 0 up to one
    /// below the number of steps in a full turn.
    /// </summary>
    public int a1;
    public int a2;
    public int a3;
    public int a4;
    public int a5;
    public int a6;
    bool isOver;
    /// <summary>
    /// Degrees per step. A negative value turns the other way and wraps at -360; with 0, the step
    /// count grows without ever wrapping.
    /// </summary>
    public float jiaodu;
    void Start()
    {
        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");

        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click);
        }

        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click);
        }
        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click);
        }
        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click);
        }
        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click);
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click);
        }

        init();
    }

    private void init()
    {
        if (btn1)
        {
            // Sets the rotation directly, with no tween, so the starting pose shows at once.
            btn1.transform.localRotation = Quaternion.Euler(0, 0, star1 * jiaodu);
        }

        if (btn2)
        {
            btn2.transform.localRotation = Quaternion.Euler(0, 0, star2 * jiaodu);
        }
        if (btn3)
        {
            btn3.transform.localRotation = Quaternion.Euler(0, 0, star3 * jiaodu);
        }
        if (btn4)
        {
            btn4.transform.localRotation = Quaternion.Euler(0, 0, star4 * jiaodu);
        }
        if (btn5)
        {
            btn5.transform.localRotation = Quaternion.Euler(0, 0, star5 * jiaodu);
        }
        if (btn6)
        {
            btn6.transform.localRotation = Quaternion.Euler(0, 0, star6 * jiaodu);
        }
    }

    public void Click(Transform tr)
    {
        if (isOver)
        {
            return;
        }

        // Plays on every accepted click, before the answer check.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        if (tr == btn1)
        {
            star1++;

            // Worked case with jiaodu 90: star1 runs 1, 2, 3, then 4 gives 360 and resets to 0, so
            // a wrapped dial only takes the values 0 to 3. A start value of 5 becomes 6 on the
            // next click, giving 540, and wraps to 0.
            if (star1 * jiaodu >= 360 || star1 * jiaodu <= -360)
            {
                star1 = 0;
            }


            // RotateMode.Fast takes the shortest way, so going from 270 back to 0 turns forward 90
            // degrees rather than back 270.
            tr.DOLocalRotate(new Vector3(0, 0, star1 * jiaodu), 0.2f, RotateMode.Fast);
           
        }

        if (tr == btn2)
        {
            star2++;

            if (star2 * jiaodu >= 360 || star2 * jiaodu <= -360)
            {
                star2 = 0;
            }

            tr.DOLocalRotate(new Vector3(0, 0, star2 * jiaodu), 0.2f, RotateMode.Fast);
        }
        if (tr == btn3)
        {
            star3++;

            if (star3 * jiaodu >= 360 || star3 * jiaodu <= -360)
            {
                star3 = 0;
            }

            tr.DOLocalRotate(new Vector3(0, 0, star3 * jiaodu), 0.2f, RotateMode.Fast);
        }
        if (tr == btn4)
        {
            star4++;

            if (star4 * jiaodu >= 360 || star4 * jiaodu <= -360)
            {
                star4 = 0;
            }

            tr.DOLocalRotate(new Vector3(0, 0, star4 * jiaodu), 0.2f, RotateMode.Fast);
        }
        if (tr == btn5)
        {
            star5++;

            if (star5 * jiaodu >= 360 || star5 * jiaodu <= -360)
            {
                star5 = 0;
            }

            tr.DOLocalRotate(new Vector3(0, 0, star5 * jiaodu), 0.2f, RotateMode.Fast);
        }
        if (tr == btn6)
        {
            star6++;

            if (star6 * jiaodu >= 360 || star6 * jiaodu <= -360)
            {
                star6 = 0;
            }

            tr.DOLocalRotate(new Vector3(0, 0, star6 * jiaodu), 0.2f, RotateMode.Fast);
        }

        // The tween is still running when check reads the new step counts, so success can fire
        // before the dial finishes turning.
        check();
    }
    /// <summary>
    /// 检测是否成功
    /// </summary>
    void check()
    {
        // Only btnCount 1 to 6 are handled; any other value never calls success.
        if (btnCount == 1)
        {
            if (star1 == a1)
            {
                success();
            }
        }
        else if (btnCount == 2)
        {
            if (star1 == a1 && star2 == a2)
            {
                success();
            }
        }
        else if (btnCount == 3)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3)
            {
                success();
            }
        }
        else if (btnCount == 4)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4)
            {
                success();
            }
        }
        else if (btnCount == 5)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5)
            {
                success();
            }
        }
        else if (btnCount == 6)
        {
            if (star1 == a1 && star2 == a2 && star3 == a3 && star4 == a4 && star5 == a5 && star6 == a6)
            {
                success();
            }
        }
    }

    void success()
    {
        // If GetCanOp refuses, isOver stays false and the next matching click retries.
        if (GetCanOp())
        {
            onOpen();
            isOver = true;
        }
    }

    void Update()
    {

    }
}
