/*
 * Runs one-shot timers on the frame loop. addTimer stores a countdown under a new id. Each Update
 * lowers every countdown by the frame's delta time and calls the callback of each countdown that
 * has reached zero, then drops it. The component is kept across scene loads as a single shared
 * instance: GetInstance creates it on first use, and Awake records it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot timers on game time: addTimer calls callback(id, param) once, after that many seconds.
/// </summary>
public class timerManager : MonoBehaviour
{
    public delegate void TimerHandler(int id, object obj);

    class TimerItem
    {
        public int id;
        public float time;
        public TimerHandler callback;
        public object param;
    }

    private static timerManager Instance;
    List<TimerItem> timerList = new List<TimerItem>();
    int lastId;

    public static timerManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject g = new GameObject("timerManager");
            Instance = g.AddComponent(typeof(timerManager)) as timerManager;
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public int addTimer(float seconds, TimerHandler callback, object param = null)
    {
        // Ids start at 1 and only increase, so a returned id is never reused while the component
        // lives.
        lastId++;
        TimerItem item = new TimerItem();
        item.id = lastId;
        item.time = seconds;
        item.callback = callback;
        item.param = param;
        timerList.Add(item);
        return item.id;
    }

    void Update()
    {
        // A copy, so timers added by a callback wait for the next frame.
        List<TimerItem> list = new List<TimerItem>(timerList);
        for (int i = 0; i < list.Count; i++)
        {
            // Time.deltaTime is scaled game time, so timers stop counting while Time.timeScale is
            // 0.
            list[i].time -= Time.deltaTime;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].time <= 0 && timerList.Remove(list[i]))
            {
                list[i].callback(list[i].id, list[i].param);
            }
        }
    }
}
