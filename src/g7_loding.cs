/*
 * Shows tip 9 on start and destroys its own object four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class g7_loding : MonoBehaviour
{
	void Start () {
        GameManager.GetInstance().showTip(9);
        timerManager.GetInstance().addTimer(4, over);
	}
	void over(int id ,object obj)
    {
        DestroyObject(gameObject);
    }
}
