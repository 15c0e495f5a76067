/*
 * Runs a four-dial ball puzzle in which each ball is an array of a dial number from 1 to 4 and a
 * slot from 1 to 8, with slots running clockwise from the upper left of each dial. The four select
 * buttons choose a dial. Rotate turns the chosen dial one 45-degree step and advances each ball on
 * it one slot. Move passes a ball at a facing slot to the neighbouring dial when that dial is
 * turned an odd number of steps and the target slot is empty. Each ball move is animated by
 * rotateQIU, which then runs check; reaching the goal layout sets isOver, plays the slide-out and
 * calls onOpen after 0.5 seconds.
 */
using UnityEngine;
using DG.Tweening;
public class g6_game_2 : baseGuizi {

    Transform RotateBtn;
    Transform moveBtn;
    Transform seleBtn1;
    Transform seleBtn2;
    Transform seleBtn3;
    Transform seleBtn4;
    Transform zpRoot;
    Transform seleRoot;
    Transform itemRoot;
    /// <summary>
    /// Dial chosen by the select buttons, from 1 to 4. A value of 0 means none is chosen, and
    /// Rotate and Move do nothing until one is.
    /// </summary>
    int seleItemIndex = 0;
    /// <summary>
    /// Each ball's position as {dial, slot}; ball N is itemRoot's child "N". _rotate changes these
    /// arrays in place and _move replaces them.
    /// </summary>
    int[] item1Ar = new int[] { 4, 1};
    int[] item2Ar = new int[] { 2, 7};
    int[] item3Ar = new int[] { 3, 3};
    int[] item4Ar = new int[] { 1, 5};
    /// <summary>
    /// Dial centres in itemRoot's local space, set in Start: dial 1 at upper left, 2 at upper
    /// right, 3 at lower left and 4 at lower right.
    /// </summary>
    Vector3 pos1 ;
    Vector3 pos2 ;
    Vector3 pos3 ;
    Vector3 pos4 ;
    /// <summary>
    /// Turn of each dial in 45-degree steps, from 0 to 7.
    /// </summary>
    int rotateNumb1 = 0;
    int rotateNumb2 = 0;
    int rotateNumb3 = 0;
    int rotateNumb4 = 0;
    /// <summary>
    /// Set once the goal is reached; after that, Click ignores all input.
    /// </summary>
    bool isOver = false;
	void Start ()
    {
        RotateBtn = transform.Find("btn/Rotate");
        moveBtn = transform.Find("btn/move");
        seleBtn1 = transform.Find("btn/1");
        seleBtn2 = transform.Find("btn/2");
        seleBtn3 = transform.Find("btn/3");
        seleBtn4 = transform.Find("btn/4");
        zpRoot = transform.Find("zp");
        seleRoot = transform.Find("sele");
        itemRoot = transform.Find("itemRoot");

        // Every button calls Click, which tells them apart by comparing Transforms.
        NewEventInterface.AddOnEvent(RotateBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(moveBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(seleBtn1, Click, "onClick");
        NewEventInterface.AddOnEvent(seleBtn2, Click, "onClick");
        NewEventInterface.AddOnEvent(seleBtn3, Click, "onClick");
        NewEventInterface.AddOnEvent(seleBtn4, Click, "onClick");
        pos1 = new Vector3(-172, 176, 0);
        pos2 = new Vector3(128, 176, 0);
        pos3 = new Vector3(-172, -80, 0);
        pos4 = new Vector3(128, -80, 0);


    }
    void Click(Transform tr)
    {
        if (isOver)
        {
            return;

        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == RotateBtn)
        {
            rotateOP();
        }
        else if (tr == moveBtn)
        {
            MoveOP();
        }
        else if (tr == seleBtn1)
        {
            seleItem(1);
        }
        else if (tr == seleBtn2)
        {
            seleItem(2);
        }
        else if (tr == seleBtn3)
        {
            seleItem(3);
        }
        else if (tr == seleBtn4)
        {
            seleItem(4);
        }
    }
    //确定是否为相同物体
    bool isSamp(int[] itemAr, int[] itemAr1)
    {
        // True when both dial and slot match. Both arrays need at least two entries.
        if (itemAr[0] == itemAr1[0] && itemAr[1] == itemAr1[1])
        {
            return true;
        }
        return false;
    }
    void check()
    {
        // Goal: ball 1 at dial 1 slot 8 (left), ball 2 at dial 3 slot 8, ball 3 at dial 2 slot 4
        // (right) and ball 4 at dial 4 slot 4.
        if (isSamp(item1Ar, new int[] { 1, 8}))
        {
            if (isSamp(item2Ar, new int[] {3, 8}))
            {
                if (isSamp(item3Ar, new int[] {2, 4}))
                {
                    if (isSamp(item4Ar, new int[] { 4, 4 }))
                    {
                        // Locks input at once. onOpen is deferred to the timer callback over, so
                        // the slide-out plays first.
                        isOver = true;
                        timerManager.GetInstance().addTimer(0.5f,over);
                        // Opening animation: the left balls slide 124 units left and the right
                        // ones 124 units right, taking the same 0.5 s as the timer that calls
                        // onOpen. The last move is finished first, so each slides from its spot.
                        itemRoot.Find("1").DOKill(true);
                        itemRoot.Find("2").DOKill(true);
                        itemRoot.Find("3").DOKill(true);
                        itemRoot.Find("4").DOKill(true);
                        itemRoot.Find("1").DOLocalMoveX(itemRoot.Find("1").localPosition.x - 124, 0.5f);
                        itemRoot.Find("2").DOLocalMoveX(itemRoot.Find("2").localPosition.x - 124, 0.5f);
                        itemRoot.Find("3").DOLocalMoveX(itemRoot.Find("3").localPosition.x + 124, 0.5f);
                        itemRoot.Find("4").DOLocalMoveX(itemRoot.Find("4").localPosition.x + 124, 0.5f);
                    }

                }

            }
        }

    }
    /// <summary>
    /// Timer callback fired 0.5 s after the goal is met; it only opens the puzzle.
    /// </summary>
    void over(int id,object obj)
    {
        onOpen();
    }

	void MoveOP()
    {
        // Each ball on the chosen dial tries to move. A ball passed to another dial no longer
        // matches seleItemIndex, so no ball moves twice in one press.
        if (seleItemIndex == 0)
        {
            return;
        }
        if (item1Ar[0] == seleItemIndex)
        {
            _move(item1Ar, 1);

        }
        if (item2Ar[0] == seleItemIndex)
        {
            _move(item2Ar, 2);

        }
        if (item3Ar[0] == seleItemIndex)
        {
            _move(item3Ar, 3);

        }
        if (item4Ar[0] == seleItemIndex)
        {
            _move(item4Ar, 4);

        }
    }
    //确定区域是否有球
    bool hasQiuInAre(int areIndex, int index)
    {
        // True if any ball sits at the given dial and slot; _move uses it to refuse a slot that is
        // already taken.
        if (item1Ar[0] == areIndex && item1Ar[1] == index)
        {
            return true;
        }
        else if (item2Ar[0] == areIndex && item2Ar[1] == index)
        {
            return true;
        }
        else if (item3Ar[0] == areIndex && item3Ar[1] == index)
        {
            return true;
        }
        else if (item4Ar[0] == areIndex && item4Ar[1] == index)
        {
            return true;
        }
        return false;
    }
    //确定孔（一或四）轴（1，3，5，7）是否可以移入
    bool canMoveIn(int numb)
    {
        // Odd steps mean the dial is turned 45, 135, 225 or 315 degrees.
        if (numb == 1 || numb == 3 || numb == 5 || numb == 7)
        {
            return true;
        }
        return false;

    }
    void _move(int[] itemAr, int index)
    {
        // Stays {0, 0} unless one of the eight exits below applies and is open; otherwise the ball
        // stays where it is.
        int[] newAr = new int[2];
        // Each exit pairs facing slots of two neighbouring dials and depends on the destination
        // dial's turn. Example: a ball at dial 1 slot 4 (right) moves to dial 2 slot 8 (left) when
        // rotateNumb2 is odd and no ball is there.
        if (itemAr[1] == 4 && itemAr[0] == 1)
        {
            if (canMoveIn(rotateNumb2) && !hasQiuInAre(2, 8))
            {
                newAr = new int[] { 2, 8 };
            }

        }
        else if (itemAr[1] == 6 && itemAr[0] == 1)
        {
            if (canMoveIn(rotateNumb3) && !hasQiuInAre(3, 2))
            {
                newAr = new int[] { 3, 2 };
            }
        }
        else if (itemAr[1] == 8 && itemAr[0] == 2)
        {
            if (canMoveIn(rotateNumb1) && !hasQiuInAre(1, 4))
            {
                newAr = new int[] { 1, 4 };
            }

        }
        else if (itemAr[1] == 6 && itemAr[0] == 2)
        {
            if (canMoveIn(rotateNumb4) && !hasQiuInAre(4, 2))
            {
                newAr = new int[] { 4, 2 };
            }
        }
        else if (itemAr[1] == 2 && itemAr[0] == 3)
        {
            if (canMoveIn(rotateNumb1) && !hasQiuInAre(1, 6))
            {
                newAr = new int[] { 1, 6 };
            }
        }
        else if (itemAr[1] == 4 && itemAr[0] == 3)
        {
            if (canMoveIn(rotateNumb4) && !hasQiuInAre(4, 8))
            {
                newAr = new int[] { 4, 8 };
            }
        }
        else if (itemAr[1] == 2 && itemAr[0] == 4)
        {
            if (canMoveIn(rotateNumb2) && !hasQiuInAre(2, 6))
            {
                newAr = new int[] { 2, 6 };
            }

        }
        else if (itemAr[1] == 8 && itemAr[0] == 4)
        {
            if (canMoveIn(rotateNumb3) && !hasQiuInAre(3, 4))
            {
                newAr = new int[] { 3, 4 };
            }

        }	
        
        // No open exit, so the ball stays where it is.
        if (newAr[0] == 0 && newAr[1] == 0)
        {
             return;
        }
        // index is the ball number, so that ball's array is replaced and its itemRoot child is
        // animated.
        switch (index)
        {
            case 1: item1Ar = newAr; break;
            case 2: item2Ar = newAr; break;
            case 3: item3Ar = newAr; break;
            case 4: item4Ar = newAr; break;
        }
        rotateQIU(itemRoot.Find(""+index), newAr);
    }




    /// <summary>
    /// Advances each ball on dial earIndex one slot after the dial itself turns.
    /// </summary>
    void RotateOPMore(int earIndex)
    {
        if (seleItemIndex == 0)
        {
            return;
        }
        if (item1Ar[0] == earIndex)
        {
            _rotate(1);

        }
        if (item2Ar[0] == earIndex)
        {
            _rotate(2);

        }
        if (item3Ar[0] == earIndex)
        {
            _rotate(3);

        }
        if (item4Ar[0] == earIndex)
        {
            _rotate(4);

        }
    }
    void _rotate(int itemIndex)
    {
        int[] ar = new int[2];
        if (itemIndex == 1)
        {
            ar = item1Ar;
        }
        else if (itemIndex == 2)
        {
            ar = item2Ar;
        }
        else if (itemIndex == 3)
        {
            ar = item3Ar;
        }
        else if (itemIndex == 4)
        {
            ar = item4Ar;
        }
        // ar refers to the ball's own array, so writing ar[1] updates the ball at once and the
        // later assignment stores the same array. Slots wrap from 8 to 1, which is one step
        // clockwise and matches the dial's -45 degree turn.
        int numb = ar[1];
        if (numb == 8)
        {
            numb = 1;
        }
        else
        {
            numb++;
        }
        ar[1] = numb;
        if (itemIndex == 1)
        {
            item1Ar =ar;
        }
        else if (itemIndex == 2)
        {
            item2Ar = ar;
        }
        else if (itemIndex == 3)
        {
            item3Ar = ar;
        }
        else if (itemIndex == 4)
        {
            item4Ar = ar;
        }

        rotateQIU(itemRoot.Find(itemIndex + ""), ar);
        
    }
	/// <summary>
	/// Turns the chosen dial one step, then carries its balls along with it.
	/// </summary>
	void rotateOP()
    {
        if (seleItemIndex == 0)
        {
            return;
        }
        int numb =0;
        switch (seleItemIndex)
        {

            case 1: numb = rotateNumb1; break;
            case 2: numb = rotateNumb2; break;
            case 3: numb = rotateNumb3; break;
            case 4: numb = rotateNumb4; break;
        }
        // Steps wrap from 7 to 0, so eight presses bring a dial back to where it started.
        if (numb == 7)
        {
            numb = 0;
        }
        else
        {
            numb++;

        }
        switch (seleItemIndex)
        {
         
            case 1: rotateNumb1 = numb; break;
            case 2: rotateNumb2 = numb; break;
            case 3: rotateNumb3 = numb; break;
            case 4: rotateNumb4 = numb; break;
        }
        // A negative z angle turns the dial clockwise. The target is the absolute angle numb *
        // -45, so the dial's image stays in step with rotateNumb.
        zpRoot.Find(seleItemIndex + "").DOLocalRotate(new Vector3(0, 0, numb * -45), 0.2f);
        RotateOPMore(seleItemIndex);    
    }

	
    /// <summary>
    /// Returns the first ball found on the dial, checking balls 1 to 4 in order, or null if there
    /// is none.
    /// </summary>
    int[] GetEar(int earIndex)
    {
        if (item1Ar[0] == earIndex)
        {
            return item1Ar;
        }
        else if (item2Ar[0] == earIndex)
        {
            return item2Ar;
        }
        else if (item3Ar[0] == earIndex)
        {
            return item3Ar;
        }
        else if (item4Ar[0] == earIndex)
        {
            return item4Ar;
        }
        return null;

    }
    void SetEar(int earIndex, int[] value)
    {
        // A {1, 0} value is ignored; any other value replaces the first ball found on the dial.
        if (value[0] == 1 && value[1] == 0)
        {
            return;
        }
        if (item1Ar[0] == earIndex)
        {
            item1Ar = value;
        }
        else if (item2Ar[0] == earIndex)
        {
            item2Ar = value;
        }
        else if (item3Ar[0] == earIndex)
        {
            item3Ar = value;
        }
        else if (item4Ar[0] == earIndex)
        {
            item4Ar = value;
        }


    }
    /// <summary>
    /// Returns the itemRoot child of the first ball found on the dial, or null.
    /// </summary>
    Transform GetQiu(int earIndex)
    {
        if (item1Ar[0] == earIndex)
        {
            return itemRoot.Find("1");

        }
        else if (item2Ar[0] == earIndex)
        {
            return itemRoot.Find("2");

        }
        else if (item3Ar[0] == earIndex)
        {
            return itemRoot.Find("3");

        }
        else if (item4Ar[0] == earIndex)
        {

            return itemRoot.Find("4");
        }
        return null;
    }


    void rotateQIU(Transform tr, int[] itemAr)
    {
        if (tr == null)
        {
            return;
        }
        // Target is the dial centre plus the slot offset. Example: {2, 4} gives (128, 176) + (60,
        // 0) = (188, 176). Diagonal slots are offset 50 on each axis and straight slots 60.
        int index= itemAr[0];
        int ropsIndex = itemAr[1];



        Vector3 tagensPos = Vector3.zero;
        switch (index)
        {
            case 1: tagensPos = pos1; break;
            case 2: tagensPos = pos2; break;
            case 3: tagensPos = pos3; break;
            case 4: tagensPos = pos4; break;
        }

        switch (ropsIndex)
        {
            case 1: tagensPos = tagensPos + new Vector3(-50, 50, 0); break;
            case 2: tagensPos = tagensPos + new Vector3(0, 60, 0); break;
            case 3: tagensPos = tagensPos + new Vector3(50, 50, 0); break;
            case 4: tagensPos = tagensPos + new Vector3(60, 0, 0); break;
            case 5: tagensPos = tagensPos + new Vector3(50, -50, 0); break;
            case 6: tagensPos = tagensPos + new Vector3(0, -60, 0); break;
            case 7: tagensPos = tagensPos + new Vector3(-50, -50, 0); break;
            case 8: tagensPos = tagensPos + new Vector3(-60, 0, 0); break;

        }
        // check reads the ball arrays, which are already updated, so it does not wait for this 0.2
        // s tween.
        tr.DOLocalMove(tagensPos, 0.2f);
        check();

    }


    /// <summary>
    /// Hides every highlight under sele before one is shown.
    /// </summary>
    void initSele()
    {
        for (int i = 0; i < seleRoot.childCount; i++)
        {
            seleRoot.GetChild(i).gameObject.SetActive(false);
        }
    }
    void seleItem(int index)
    {
        // Choosing a dial only records it and shows the sele child with its number; the dial and
        // the balls stay unchanged.
        seleItemIndex = index;
        initSele();
        seleRoot.Find(index+"").gameObject.SetActive(true);
    }

}
