/*
 * Runs a swap puzzle of up to sixteen tiles named "1" to "16", each showing one number held in
 * numb1 to numb16. Start parses ansStr into sixteen required values, gives every tile its own
 * number, hooks each tile to Click and draws every child. A first click selects a tile and
 * outlines it, and a second click on another tile swaps the two numbers, redraws both and runs
 * check. Clicking the selected tile again clears the selection. check passes when every tile with
 * a non-zero required value holds that value, then calls onOpen if GetCanOp allows.
 */
using System.Collections.Generic;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Security.Cryptography;

public class pingtuOP : baseGuizi
{
   
    Transform click_btn;//选中的按钮
    bool isOver=false;

    /// <summary>
    /// 按钮选中
    /// </summary>
    Transform btn1;
    Transform btn2;
    Transform btn3;
    Transform btn4;
    Transform btn5;
    Transform btn6;
    Transform btn7;
    Transform btn8;
    Transform btn9;
    Transform btn10;
    Transform btn11;
    Transform btn12;
    Transform btn13;
    Transform btn14;
    Transform btn15;
    Transform btn16;

    /// <summary>
    /// Null when nothing is selected; otherwise holds the first clicked tile until a second click
    /// swaps or clears it.
    /// </summary>
    public GameObject seleOBJ;//选中按钮的数字
    /// <summary>
    /// Number shown by each tile, matched to the tile by its name; a swap exchanges two of these
    /// values.
    /// </summary>
    int numb1;
    int numb2;
    int numb3;
    int numb4;
    int numb5;
    int numb6;
    int numb7;
    int numb8;
    int numb9;
    int numb10;
    int numb11;
    int numb12;
    int numb13;
    int numb14;
    int numb15;
    int numb16;

    /// <summary>
    /// Number of entries ansArray holds after Start, one per tile.
    /// </summary>
    int maxBtn = 16;

    /// <summary>
    /// Filled by Start in tile order, so entry 0 belongs to tile "1"; a 0 entry means that tile
    /// accepts any number.
    /// </summary>
    public ArrayList ansArray = new ArrayList();
    /// <summary>
    /// Comma-separated integers, one per tile starting from "1". Each entry must parse or int.Parse
    /// throws; entries past sixteen are ignored and missing ones become 0.
    /// </summary>
    public string ansStr;//答案按钮顺序
    static Dictionary<string, int> bi;//点击非0位置
    static Dictionary<string, int> bj;//交互非0位置

    void Start()
    {
        string[] ansArr = ansStr.Split(',');
        for (int i = 0; i < maxBtn; i++)
        {
            if (i < ansArr.Length)
            {
                // Worked case: ansStr "2,1" gives 2 and 1 for tiles "1" and "2" and 0 for the
                // other fourteen. The lock opens once tile "1" holds 2 and tile "2" holds 1,
                // whatever the rest hold.
                ansArray.Add(int.Parse(ansArr[i]));
            }
            else
            {
                ansArray.Add(0);
            }
        }
        // Each tile starts on its own number, so an ansStr listing 1 to 16 in order is already met
        // but is only checked after a swap.
        numb1 = 1;
        numb2 = 2;
        numb3 = 3;
        numb4 = 4;
        numb5 = 5;
        numb6 = 6;
        numb7 = 7;
        numb8 = 8;
        numb9 = 9;
        numb10 = 10;
        numb11 = 11;
        numb12 = 12;
        numb13 = 13;
        numb14 = 14;
        numb15 = 15;
        numb16 = 16;

        btn1 = transform.Find("1");
        btn2 = transform.Find("2");
        btn3 = transform.Find("3");
        btn4 = transform.Find("4");
        btn5 = transform.Find("5");
        btn6 = transform.Find("6");
        btn7 = transform.Find("7");
        btn8 = transform.Find("8");
        btn9 = transform.Find("9");
        btn10 = transform.Find("10");
        btn11 = transform.Find("11");
        btn12 = transform.Find("12");
        btn13 = transform.Find("13");
        btn14 = transform.Find("14");
        btn15 = transform.Find("15");
        btn16 = transform.Find("16");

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
        if (btn7)
        {
            NewEventInterface.AddOnEvent(btn7, Click);
        }
        if (btn8)
        {
            NewEventInterface.AddOnEvent(btn8, Click);
        }
        if (btn9)
        {
            NewEventInterface.AddOnEvent(btn9, Click);
        }
        if (btn10)
        {
            NewEventInterface.AddOnEvent(btn10, Click);
        }
        if (btn11)
        {
            NewEventInterface.AddOnEvent(btn11, Click);
        }
        if (btn12)
        {
            NewEventInterface.AddOnEvent(btn12, Click);
        }
        if (btn13)
        {
            NewEventInterface.AddOnEvent(btn13, Click);
        }
        if (btn14)
        {
            NewEventInterface.AddOnEvent(btn14, Click);
        }
        if (btn15)
        {
            NewEventInterface.AddOnEvent(btn15, Click);
        }
        if (btn16)
        {
            NewEventInterface.AddOnEvent(btn16, Click);
        }

        // Draws every direct child, whose name picks the numb field; a child whose name is not "1"
        // to "16" is only cleared by init.
        for (int i = 0; i < transform.childCount; i++)
        {
            initBtnNumb(transform.GetChild(i).gameObject);
        }
    }

    void OpenBox()
    {
        transform.parent.parent.SendMessage("open");
    }

    public void Click(Transform tr)
    {
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Clicking the selected tile again deselects it without swapping.
        if (seleOBJ == go)
        {
            //取消选中
            seleOBJ = null;
            hideOutLine(go);
        }
        else
        {
            //第一次，选中
            if (seleOBJ == null)
            {
                seleOBJ = go;
                showOutLin(go);

                return;
            }
            //交换 ，非第一次选中
            int pos1 = GetNumb(int.Parse(seleOBJ.name));//选中的值
            int pos2 = GetNumb(int.Parse(go.name));//选中的值

            // Both values are read before either write, so the swap does not lose one of them.
            SetNumb(seleOBJ, pos2);
            SetNumb(go, pos1);


            // Redrawing calls init, which also turns off the outline shown on the first tile, so
            // no separate hideOutLine call is needed.
            initBtnNumb(go);
            initBtnNumb(seleOBJ);
            seleOBJ = null;

            // Checked only after a swap, never after a select or a deselect.
            check();
        }
    }

    void SetNumb(GameObject go,int nmb)
    {
        // Names outside "1" to "16" change nothing.
        switch (go.name)
        {
            case "1": numb1 = nmb; break;
            case "2": numb2 = nmb; break;
            case "3": numb3 = nmb; break;
            case "4": numb4 = nmb; break;
            case "5": numb5 = nmb; break;
            case "6": numb6 = nmb; break;
            case "7": numb7 = nmb; break;
            case "8": numb8 = nmb; break;
            case "9": numb9 = nmb; break;
            case "10": numb10 = nmb; break;
            case "11": numb11 = nmb; break;
            case "12": numb12 = nmb; break;
            case "13": numb13 = nmb; break;
            case "14": numb14 = nmb; break;
            case "15": numb15 = nmb; break;
            case "16": numb16 = nmb; break;
        }
    }

    int GetNumb(int numb)
    {
        switch (numb)
        {
            case 1: return numb1;
            case 2: return numb2;
            case 3: return numb3;
            case 4: return numb4;
            case 5: return numb5;
            case 6: return numb6;
            case 7: return numb7;
            case 8: return numb8;
            case 9: return numb9;
            case 10: return numb10;
            case 11: return numb11;
            case 12: return numb12;
            case 13: return numb13;
            case 14: return numb14;
            case 15: return numb15;
            case 16: return numb16;
        }
        return 0;

    }

    /// <summary>
    /// 检测是否正确
    /// </summary>
    void check()
    {
        // Each level compares a tile with its entry in ansArray. A 0 entry compares the tile with
        // itself and always passes, and the innermost branch is reached only when all sixteen
        // pass.
        if (numb1 == ((int)ansArray[0 ] == 0 ? numb1 : (int)ansArray[0]))
        {
            if (numb2 == ((int)ansArray[1] == 0 ? numb2 : (int)ansArray[1]))
            {
                if (numb3 == ((int)ansArray[2] == 0 ? numb3 : (int)ansArray[2]))
                {
                    if (numb4 == ((int)ansArray[3] == 0 ? numb4 : (int)ansArray[3]))
                    {
                        if (numb5 == ((int)ansArray[4] == 0 ? numb5 : (int)ansArray[4]))
                        {
                            if (numb6 == ((int)ansArray[5] == 0 ? numb6 : (int)ansArray[5]))
                            {
                                if (numb7 == ((int)ansArray[6] == 0 ? numb7 : (int)ansArray[6]))
                                {
                                    if (numb8 == ((int)ansArray[7] == 0 ? numb8 : (int)ansArray[7]))
                                    {
                                        if (numb9 == ((int)ansArray[8] == 0 ? numb9 : (int)ansArray[8]))
                                        {
                                            if (numb10 == ((int)ansArray[9] == 0 ? numb10 : (int)ansArray[9]))
                                            {
                                                if (numb11 == ((int)ansArray[10] == 0 ? numb11 : (int)ansArray[10]))
                                                {
                                                    if (numb12 == ((int)ansArray[11] == 0 ? numb12 : (int)ansArray[11]))
                                                    {
                                                        if (numb13 == ((int)ansArray[12] == 0 ? numb13 : (int)ansArray[12]))
                                                        {
                                                            if (numb14 == ((int)ansArray[13] == 0 ? numb14 : (int)ansArray[13]))
                                                            {
                                                                if (numb15 == ((int)ansArray[14] == 0 ? numb15 : (int)ansArray[14]))
                                                                {
                                                                    if (numb16 == ((int)ansArray[15]==0? numb16 : (int)ansArray[15]))
                                                                    {
                                                                        // onOpen runs only if GetCanOp allows it at this
                                                                        // moment.
                                                                        if (GetCanOp())
                                                                        {
                                                                            onOpen();
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 隐藏线框
    /// </summary>
    /// <param name="go"></param>
    void hideOutLine(GameObject go)
    {
        // Every child needs both a _2dxFX_Outline and an Image component, or GetComponent returns
        // null and the assignment throws.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }

    /// <summary>
    /// 显示线框
    /// </summary>
    /// <param name="go"></param>
    void showOutLin(GameObject go)
    {
        
        // Only enables the outline on each child; the material is left as it is.
        for (int i=0;i< go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }

    //按钮点击处理
    void initBtnNumb(GameObject go)
    {
        // Hides and clears every child first, so afterwards only the child for the current number
        // is visible.
        init(go);
        switch (go.name)
        {
            // Each tile needs a child named for every number that can be swapped onto it; Find
            // returns null for a missing one and the SetActive call throws.
            case "1": go.transform.Find(numb1 + string.Empty).gameObject.SetActive(true); break;
            case "2": go.transform.Find(numb2 + string.Empty).gameObject.SetActive(true); break;
            case "3": go.transform.Find(numb3 + string.Empty).gameObject.SetActive(true); break;
            case "4": go.transform.Find(numb4 + string.Empty).gameObject.SetActive(true); break;
            case "5": go.transform.Find(numb5 + string.Empty).gameObject.SetActive(true); break;
            case "6": go.transform.Find(numb6 + string.Empty).gameObject.SetActive(true); break;
            case "7": go.transform.Find(numb7 + string.Empty).gameObject.SetActive(true); break;
            case "8": go.transform.Find(numb8 + string.Empty).gameObject.SetActive(true); break;
            case "9": go.transform.Find(numb9 + string.Empty).gameObject.SetActive(true); break;
            case "10": go.transform.Find(numb10 + string.Empty).gameObject.SetActive(true); break;
            case "11": go.transform.Find(numb11 + string.Empty).gameObject.SetActive(true); break;
            case "12": go.transform.Find(numb12 + string.Empty).gameObject.SetActive(true); break;
            case "13": go.transform.Find(numb13 + string.Empty).gameObject.SetActive(true); break;
            case "14": go.transform.Find(numb14 + string.Empty).gameObject.SetActive(true); break;
            case "15": go.transform.Find(numb15 + string.Empty).gameObject.SetActive(true); break;
            case "16": go.transform.Find(numb16 + string.Empty).gameObject.SetActive(true); break;
        }
    }

    void init(GameObject go)
    {
        // The same per-child component rule as in hideOutLine applies here.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
