/*
 * On each enable, schedules a timer of time seconds whose callback runs OtherCheck only when
 * GetCanOp allows it, and plays music/voideName at once when hasVoide is set.
 */
using UnityEngine;

public class playani : baseGuizi
{


    public float time;
    //计时器

    public bool hasVoide;
    public string voideName;

    void OnEnable()
    {
        timerManager.GetInstance().addTimer(time, (id, obj) =>
         {
             if (GetCanOp())
             {
                 OtherCheck();
             }

         });
        if (hasVoide)
        {
            audioManager.GetInstance().PlaySoundEffect("music/" + voideName);
        }
       

    }

    // Update is called once per frame
    void Update()
    {

    }
}
