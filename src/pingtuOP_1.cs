/*
 * Runs a swap puzzle over slot objects named "1" to "16", each holding child images named by tile
 * numbers, with numb1 to numb16 recording which tile each slot shows. Start parses ansStr into
 * ansArray, sets the starting layout, hooks Click onto every slot it finds and draws each child of
 * this transform through initBtnNumb. Click keeps one selected slot in seleOBJ, drawn with an
 * outline. A second click on a neighbouring slot swaps the two tile numbers through GetNumb and
 * SetNumb, redraws both slots and calls check, which fires onOpen once every nonzero answer
 * matches.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class pingtuOP_1 : baseGuizi
{

    Transform click_btn;
    bool isOver;
    /// <summary>
    /// Slot transforms found by name in Start; a slot absent from the hierarchy stays null and gets
    /// no click handler.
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
    /// Slot picked by the first of two clicks, or null when none is picked; its children carry the
    /// outline while it is selected.
    /// </summary>
    public GameObject seleOBJ;


    /// <summary>
    /// Tile number shown by each slot, keyed by the slot's name, so numb5 is the tile in slot "5";
    /// tile numbers are also the names of the child images inside a slot.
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
    public string ansStr;
    /// <summary>
    /// Holds exactly maxBtn ints after Start, one per slot; an entry of 0 means that slot is not
    /// checked.
    /// </summary>
    public ArrayList ansArray = new ArrayList();
    /// <summary>
    /// Number of answer entries built in Start; it matches the sixteen slot names that SetNumb,
    /// GetNumb and initBtnNumb recognise.
    /// </summary>
    int maxBtn = 16;
    void Start()
    {
        // Every comma-separated piece must parse as an int or int.Parse throws. Pieces past the
        // sixteenth are ignored and missing ones are padded with 0, so "9,8" checks only slots 1
        // and 2.
        string[] temArr = ansStr.Split(',');

        for (int i = 0; i < maxBtn; i++)
        {
            if (i < temArr.Length)
                ansArray.Add(int.Parse(temArr[i]));
            else
                ansArray.Add(0);
        }
        // Starting layout: slots 1 to 9 hold the mixed order 9,8,5,4,1,7,6,3,2, while slots 10 to
        // 16 hold their own number.
        numb1 = 9;
        numb2 = 8;
        numb3 = 5;
        numb4 = 4;
        numb5 = 1;
        numb6 = 7;
        numb7 = 6;
        numb8 = 3;
        numb9 = 2;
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
        // Unity's implicit bool test on a Transform skips slots that Find did not locate.
        if (btn1)
            NewEventInterface.AddOnEvent(btn1, Click);
        if (btn2)
            NewEventInterface.AddOnEvent(btn2, Click);
        if (btn3)
            NewEventInterface.AddOnEvent(btn3, Click);
        if (btn4)
            NewEventInterface.AddOnEvent(btn4, Click);
        if (btn5)
            NewEventInterface.AddOnEvent(btn5, Click);
        if (btn6)
            NewEventInterface.AddOnEvent(btn6, Click);
        if (btn7)
            NewEventInterface.AddOnEvent(btn7, Click);
        if (btn8)
            NewEventInterface.AddOnEvent(btn8, Click);
        if (btn9)
            NewEventInterface.AddOnEvent(btn9, Click);
        if (btn10)
            NewEventInterface.AddOnEvent(btn10, Click);
        if (btn11)
            NewEventInterface.AddOnEvent(btn11, Click);
        if (btn12)
            NewEventInterface.AddOnEvent(btn12, Click);
        if (btn13)
            NewEventInterface.AddOnEvent(btn13, Click);
        if (btn14)
            NewEventInterface.AddOnEvent(btn14, Click);
        if (btn15)
            NewEventInterface.AddOnEvent(btn15, Click);
        if (btn16)
            NewEventInterface.AddOnEvent(btn16, Click);

        // Loops over every child of this object, not only the slots found above; initBtnNumb hides
        // all of a child's images and then shows the one named by its tile number.
        for (int i = 0; i < transform.childCount; i++)
        {
            initBtnNumb(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Uses Unity's SendMessage to run any method named open on the object two levels up.
    /// </summary>
    void OpenBox()
    {

        transform.parent.parent.SendMessage("open");
    }
    /// <summary>
    /// The click sound plays on every click, including clicks that only change the selection.
    /// </summary>
    public void Click(Transform tr)
    {
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/" + "btnCommon");
        // A second click on the already selected slot deselects it and removes its outline.
        if (seleOBJ == go)
        {
            seleOBJ = null;
            hideOutLine(go);
            return;

        }
        if (seleOBJ == null)
        {
            seleOBJ = go;

            showOutLin(go);
            return;
        }


        // Slot names must parse as int. The rules below treat the slots as rows: 1 to 3, 4 to 6,
        // and everything above 6.
        int goNumb = int.Parse(go.name);
        int seleNumb = int.Parse(seleOBJ.name);
        // Two slots in the same row swap only when their numbers differ by 1; slots in different
        // rows swap only when they differ by 3. For example, 2 and 5 are in different rows and
        // differ by 3, so they swap. Slots 3 and 4 are also in different rows but differ by only
        // 1, so the click just moves the selection.
        if (goNumb <= 3 && seleNumb <= 3 || (goNumb > 3 && goNumb <= 6 && seleNumb > 3 && seleNumb <= 6 || goNumb > 6 && seleNumb > 6))
        {
            // The slots are not neighbours, so the clicked slot becomes the new selection instead
            // of swapping.
            if (goNumb + 1 != seleNumb && goNumb - 1 != seleNumb)
            {
                print("1111----" + goNumb + "--" + seleNumb);
                showOutLin(go);
                hideOutLine(seleOBJ);
                seleOBJ = go;
                return;
            }
        }
        else
        {
            if (goNumb + 3 != seleNumb && goNumb - 3 != seleNumb)
            {
                print("222----" + goNumb + "--" + seleNumb);
                showOutLin(go);
                hideOutLine(seleOBJ);
                seleOBJ = go;
                return;

            }
        }
        // Both tiles are read before either is written, so no temporary is needed. With slot 1
        // holding 9 selected and slot 2 holding 8 clicked, pos1 is 9 and pos2 is 8; afterwards
        // numb1 is 8 and numb2 is 9.
        int pos1 = GetNumb(int.Parse(seleOBJ.name));
        int pos2 = GetNumb(int.Parse(go.name));

        SetNumb(seleOBJ, pos2);
        SetNumb(go, pos1);
        // Redrawing through init also clears the outline left on the previously selected slot.
        initBtnNumb(go);
        initBtnNumb(seleOBJ);
        seleOBJ = null;
        // Only a completed swap reaches the answer check; the starting layout itself is never
        // checked.
        check();
    }

    /// <summary>
    /// Writes the tile number for the slot named go.name; names outside "1" to "16" change nothing.
    /// </summary>
    void SetNumb(GameObject go, int nmb)
    {
        switch (go.name)
        {
            case "1":
                numb1 = nmb;
                break;
            case "2":
                numb2 = nmb;
                break;
            case "3":
                numb3 = nmb;
                break;
            case "4":
                numb4 = nmb;
                break;
            case "5":
                numb5 = nmb;
                break;
            case "6":
                numb6 = nmb;
                break;
            case "7":
                numb7 = nmb;
                break;
            case "8":
                numb8 = nmb;
                break;
            case "9":
                numb9 = nmb;
                break;
            case "10":
                numb10 = nmb;
                break;
            case "11":
                numb11 = nmb;
                break;
            case "12":
                numb12 = nmb;
                break;
            case "13":
                numb13 = nmb;
                break;
            case "14":
                numb14 = nmb;
                break;
            case "15":
                numb15 = nmb;
                break;
            case "16":
                numb16 = nmb;
                break;
        }
    }
    /// <summary>
    /// Reads the tile number of the slot numbered numb; any value outside 1 to 16 returns 0.
    /// </summary>
    int GetNumb(int numb)
    {
        switch (numb)
        {
            case 1:
                return numb1;
            case 2:
                return numb2;
            case 3:
                return numb3;
            case 4:
                return numb4;
            case 5:
                return numb5;
            case 6:
                return numb6;
            case 7:
                return numb7;
            case 8:
                return numb8;
            case 9:
                return numb9;
            case 10:
                return numb10;
            case 11:
                return numb11;
            case 12:
                return numb12;
            case 13:
                return numb13;
            case 14:
                return numb14;
            case 15:
                return numb15;
            case 16:
                return numb16;
        }
        return 0;
    }
    void check()
    {
        // An answer entry of 0 makes its test compare a slot with itself, so unchecked slots
        // always pass; onOpen runs only when all sixteen tests pass.
        if (numb1 == ((int)ansArray[0] == 0 ? numb1 : (int)ansArray[0]))
            if (numb2 == ((int)ansArray[1] == 0 ? numb2 : (int)ansArray[1]))
                if (numb3 == ((int)ansArray[2] == 0 ? numb3 : (int)ansArray[2]))
                    if (numb4 == ((int)ansArray[3] == 0 ? numb4 : (int)ansArray[3]))
                        if (numb5 == ((int)ansArray[4] == 0 ? numb5 : (int)ansArray[4]))
                            if (numb6 == ((int)ansArray[5] == 0 ? numb6 : (int)ansArray[5]))
                                if (numb7 == ((int)ansArray[6] == 0 ? numb7 : (int)ansArray[6]))
                                    if (numb8 == ((int)ansArray[7] == 0 ? numb8 : (int)ansArray[7]))
                                        if (numb9 == ((int)ansArray[8] == 0 ? numb9 : (int)ansArray[8]))
                                            if (numb10 == ((int)ansArray[9] == 0 ? numb10 : (int)ansArray[9]))
                                                if (numb11 == ((int)ansArray[10] == 0 ? numb11 : (int)ansArray[10]))
                                                    if (numb12 == ((int)ansArray[11] == 0 ? numb12 : (int)ansArray[11]))
                                                        if (numb13 == ((int)ansArray[12] == 0 ? numb13 : (int)ansArray[12]))
                                                            if (numb14 == ((int)ansArray[13] == 0 ? numb14 : (int)ansArray[13]))
                                                                if (numb15 == ((int)ansArray[14] == 0 ? numb15 : (int)ansArray[14]))
                                                                    if (numb16 == ((int)ansArray[15] == 0 ? numb16 : (int)ansArray[15]))
                                                                    {
                                                                        onOpen();
                                                                    }
    }

    /// <summary>
    /// Turns off the outline and clears the Image material on every child of the slot, so each
    /// child needs both an _2dxFX_Outline and an Image component.
    /// </summary>
    void hideOutLine(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = false;
            go.transform.GetChild(i).GetComponent<Image>().material = null;

        }
    }
    /// <summary>
    /// Enables the outline on every child, hidden ones included, so only the active image shows it.
    /// </summary>
    void showOutLin(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).GetComponent<_2dxFX_Outline>().enabled = true;
        }
    }
    /// <summary>
    /// Shows only the child whose name is the slot's current tile number; a child with that name
    /// must exist under the slot.
    /// </summary>
    void initBtnNumb(GameObject go)
    {
        init(go);
        switch (go.name)
        {
            case "1":
                go.transform.Find(numb1 + "").gameObject.SetActive(true);
                break;
            case "2":
                go.transform.Find(numb2 + "").gameObject.SetActive(true);
                break;
            case "3":
                go.transform.Find(numb3 + "").gameObject.SetActive(true);
                break;
            case "4":
                go.transform.Find(numb4 + "").gameObject.SetActive(true);
                break;
            case "5":
                go.transform.Find(numb5 + "").gameObject.SetActive(true);
                break;
            case "6":
                go.transform.Find(numb6 + "").gameObject.SetActive(true);
                break;
            case "7":
                go.transform.Find(numb7 + "").gameObject.SetActive(true);
                break;
            case "8":
                go.transform.Find(numb8 + "").gameObject.SetActive(true);
                break;
            case "9":
                go.transform.Find(numb9 + "").gameObject.SetActive(true);
                break;
            case "10":
                go.transform.Find(numb10 + "").gameObject.SetActive(true);
                break;
            case "11":
                go.transform.Find(numb11 + "").gameObject.SetActive(true);
                break;
            case "12":
                go.transform.Find(numb12 + "").gameObject.SetActive(true);
                break;
            case "13":
                go.transform.Find(numb13 + "").gameObject.SetActive(true);
                break;
            case "14":
                go.transform.Find(numb14 + "").gameObject.SetActive(true);
                break;
            case "15":
                go.transform.Find(numb15 + "").gameObject.SetActive(true);
                break;
            case "16":
                go.transform.Find(numb16 + "").gameObject.SetActive(true);
                break;
        }


    }
    /// <summary>
    /// Resets a slot by hiding every child image and removing its outline and material, so
    /// initBtnNumb starts from a blank slot.
    /// </summary>
    void init(GameObject go)
    {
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
