/*
 * Destroys its own object eight seconds after start, using a timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class g7_zuodianti_qu : MonoBehaviour
{
    void Start()
    {
        timerManager.GetInstance().addTimer(8, over);
    }
    void over(int id, object obj)
    {
        DestroyObject(gameObject);
    }
}
