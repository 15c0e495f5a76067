/*
 * Runs a sixteen-button swap puzzle in which each child button named "1" to "16" shows one digit
 * image, chosen by its matching numb field, and each numb field starts equal to its button's own
 * number. Start parses ansStr into a sixteen-entry target list, wires every button it finds to
 * Click, and redraws all children. Click holds one picked button in seleOBJ. A click on a second
 * button swaps the two stored digits, redraws both buttons through initBtnNumb and calls check.
 * check compares all sixteen digits with the targets, where a target of 0 accepts any digit, and
 * calls onOpen when GetCanOp allows it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class g6_fanzhiFaMa : baseGuizi {

    Transform click_btn;
    bool isOver = false;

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
    /// Button picked by the first click of a swap, with its outline shown; it is null while nothing
    /// is picked.
    /// </summary>
    public GameObject seleOBJ;

    /// <summary>
    /// Digit currently shown on the button with the same number. Start sets each one to its own
    /// number, and each swap exchanges two of them, so swaps keep the set a rearrangement of 1 to
    /// 16.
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
    /// Comma-separated target digits for buttons 1 to 16 in order. A 0 entry, or any position past
    /// the end of the list, accepts any digit, and entries after the sixteenth are ignored.
    /// </summary>
    public string ansStr;
    int maxBtn = 16;
    /// <summary>
    /// Parsed targets, filled in Start with exactly maxBtn boxed ints and read by check through
    /// (int) unboxing casts.
    /// </summary>
    public ArrayList ansArray = new ArrayList();

    static Dictionary<string, int> dy;

    static Dictionary<string, int> dz;

    void Start()
    {
        // Example: ansStr "3,0,1" gives targets 3, any, 1 and then thirteen zeros, so only buttons
        // 1 and 3 are constrained. Each entry must parse as an int, or int.Parse throws and Start
        // stops before the buttons are wired.
        string[] ar = ansStr.Split(',');
       
        for (int i = 0; i < maxBtn; i++)
        {
            if (i < ar.Length)
            {
                ansArray.Add(int.Parse(ar[i]));
            }
            else
            {
                ansArray.Add(0);
            }
        
        }
        // In the starting layout every button shows its own number, so the puzzle begins solved
        // only if each nonzero target equals its position.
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

        // Buttons are direct children named by number. A missing one gives null, is skipped when
        // wiring below, and its numb field is then never shown.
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





        // Each button found routes its onClick to Click, which receives the clicked Transform.
        if (btn1) NewEventInterface.AddOnEvent(btn1, Click, "onClick");
        if (btn2) NewEventInterface.AddOnEvent(btn2, Click, "onClick");
        if (btn3) NewEventInterface.AddOnEvent(btn3, Click, "onClick");
        if (btn4) NewEventInterface.AddOnEvent(btn4, Click, "onClick");
        if (btn5) NewEventInterface.AddOnEvent(btn5, Click, "onClick");
        if (btn6) NewEventInterface.AddOnEvent(btn6, Click, "onClick");
        if (btn7) NewEventInterface.AddOnEvent(btn7, Click, "onClick");
        if (btn8) NewEventInterface.AddOnEvent(btn8, Click, "onClick");
     
        if (btn9) NewEventInterface.AddOnEvent(btn9, Click, "onClick");
        if (btn10) NewEventInterface.AddOnEvent(btn10, Click, "onClick");
        if (btn11) NewEventInterface.AddOnEvent(btn11, Click, "onClick");
        if (btn12) NewEventInterface.AddOnEvent(btn12, Click, "onClick");
        if (btn13) NewEventInterface.AddOnEvent(btn13, Click, "onClick");
        if (btn14) NewEventInterface.AddOnEvent(btn14, Click, "onClick");
        if (btn15) NewEventInterface.AddOnEvent(btn15, Click, "onClick");
        if (btn16) NewEventInterface.AddOnEvent(btn16, Click, "onClick");

        // Draws the starting digits. Children with other names only have their own children hidden
        // by init.
        for (int i = 0; i < transform.childCount; i++)
        {
            initBtnNumb(transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Sends "open" to the components of this object's grandparent. With SendMessage's default
    /// option, a missing receiver is reported as an error.
    /// </summary>
    void OpenBox()
    {
        transform.parent.parent.SendMessage("open");
    }


    public void  Click(Transform tr)
    {

         GameObject _go = tr.gameObject;
        // The click sound plays for every click, including a deselect.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
   
            // Clicking the picked button again cancels the pick and removes its outline.
            if (seleOBJ == _go)
            {
                seleOBJ = null;
                hideOutLine(_go);
                return;
            }
            // First click of a pair: remember the button and outline its digit images.
            if (seleOBJ == null)
            {
                seleOBJ = _go;
                showOutLin(_go);
                return;
            }

            // Second click on a different button swaps the digits. Example: with button 3 showing
            // 3 and button 7 showing 7, pos1 is 3 and pos2 is 7, so button 3 becomes 7 and button
            // 7 becomes 3. Both names must parse as ints.
            int pos1 = GetNumb(int.Parse(seleOBJ.name));
            int pos2 = GetNumb(int.Parse(_go.name));
            SetNumb(seleOBJ, pos2);
            SetNumb(_go, pos1);

            // Redrawing both buttons also clears the outline left on the first one, because init
            // turns off every child's outline.
            initBtnNumb(_go);
            initBtnNumb(seleOBJ);
            seleOBJ = null;

            // Runs after every swap, so any move can complete the puzzle.
            check();
         
    }

    /// <summary>
    /// Stores the digit for a button chosen by its name. Names outside "1" to "16" are ignored.
    /// </summary>
    void SetNumb(GameObject go, int nmb)
    {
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

    /// <summary>
    /// Reads the digit stored for a button number. Numbers outside 1 to 16 give 0.
    /// </summary>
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
    void check()
    {
        {
            // Each level passes when the target is 0, because the ternary then compares the digit
            // with itself, or when the target equals the digit; all sixteen levels must pass.
            // Example: targets 2, 1 and then zeros are met when button 1 shows 2 and button 2
            // shows 1, whatever the others show.
            if (numb1 == ((int)ansArray[0] == 0 ? numb1 : ((int)ansArray[0])))
            {
                if (numb2 == ((int)ansArray[1] == 0 ? numb2 : ((int)ansArray[1])))
                {
                    if (numb3 ==  ((int)ansArray[2] == 0 ? numb3 : ((int)ansArray[2])))
                    {
                        if (numb4 ==  ((int)ansArray[3] == 0 ? numb4 : ((int)ansArray[3])))
                        {
                            if (numb5 == ((int)ansArray[4] == 0 ? numb5 : ((int)ansArray[4])))
                            {
                                if (numb6 == ((int)ansArray[5] == 0 ? numb6 : ((int)ansArray[5])))
                                {
                                    if (numb7 == ((int)ansArray[6] == 0 ? numb7 : ((int)ansArray[6])))
                                    {
                                        if (numb8 == ((int)ansArray[7] == 0 ? numb8 : ((int)ansArray[7])))
                                        {
                                            if (numb9 == ((int)ansArray[8] == 0 ? numb9 : ((int)ansArray[8])))
                                            {
                                                if (numb10 == ((int)ansArray[9] == 0 ? numb10 : ((int)ansArray[9])))
                                                {
                                                    if (numb11 == ((int)ansArray[10] == 0 ? numb11 : ((int)ansArray[10])))
                                                    {
                                                        if (numb12 == ((int)ansArray[11] == 0 ? numb12 : ((int)ansArray[11])))
                                                        {
                                                            if (numb13 == ((int)ansArray[12] == 0 ? numb13 : ((int)ansArray[12])))
                                                            {
                                                                if (numb14 == ((int)ansArray[13] == 0 ? numb14 : ((int)ansArray[13])))
                                                                {
                                                                    if (numb15 == ((int)ansArray[14] == 0 ? numb15 : ((int)ansArray[14])))
                                                                    {
                                                                        if (numb16 == ((int)ansArray[15] == 0 ? numb16 : ((int)ansArray[15])))
                                                                        {
                                                                            // A full match opens the puzzle only when GetCanOp
                                                                            // also returns true.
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



    }




    // 确定物体时出现外发光
    void hideOutLine(GameObject go)
    {
        // Each child of the button is expected to carry an _2dxFX_Outline and an Image. Setting
        // the material to null returns the Image to the default UI material.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }
    void showOutLin(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // Only the outline component is turned on here; hideOutLine and init turn it off again
            // and also reset the Image material.
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }


    //初始化按钮数字
    void initBtnNumb(GameObject go)
    {
        // Hides every digit image, then shows the one child whose name is the button's current
        // digit. A child with that name must exist under the button, because Find's result is used
        // directly.
        init(go);
        switch (go.name)
        {
            case "1": go.transform.Find(numb1 + "").gameObject.SetActive(true); break;
            case "2": go.transform.Find(numb2 + "").gameObject.SetActive(true); break;
            case "3": go.transform.Find(numb3 + "").gameObject.SetActive(true); break;
            case "4": go.transform.Find(numb4 + "").gameObject.SetActive(true); break;
            case "5": go.transform.Find(numb5 + "").gameObject.SetActive(true); break;
            case "6": go.transform.Find(numb6 + "").gameObject.SetActive(true); break;
            case "7": go.transform.Find(numb7 + "").gameObject.SetActive(true); break;
            case "8": go.transform.Find(numb8 + "").gameObject.SetActive(true); break;
            case "9": go.transform.Find(numb9 + "").gameObject.SetActive(true); break;
            case "10": go.transform.Find(numb10 + "").gameObject.SetActive(true); break;
            case "11": go.transform.Find(numb11 + "").gameObject.SetActive(true); break;
            case "12": go.transform.Find(numb12 + "").gameObject.SetActive(true); break;
            case "13": go.transform.Find(numb13 + "").gameObject.SetActive(true); break;
            case "14": go.transform.Find(numb14 + "").gameObject.SetActive(true); break;
            case "15": go.transform.Find(numb15 + "").gameObject.SetActive(true); break;
            case "16": go.transform.Find(numb16 + "").gameObject.SetActive(true); break;




        }
    }

    void init(GameObject go)
    {
        // Resets each child: hidden, outline off and default material, so a redraw never keeps a
        // pick outline.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
