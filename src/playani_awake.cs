/*
 * On each enable, calls GetOBJ first, then schedules OtherCheck after time seconds with no
 * GetCanOp gate, and plays music/voideName at once when hasVoide is set.
 */
using UnityEngine;

public class playani_awake : baseGuizi
{


    public float time;
    //计时器

    public bool hasVoide;
    public string voideName;

    void OnEnable()
    {
        GetOBJ();
        timerManager.GetInstance().addTimer(time, (id, obj) =>
        {

            OtherCheck();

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
