/*
 * Eight seconds after Start, registers "15" as openable, shows scene5's btn_15 and destroys this
 * GameObject.
 */
using UnityEngine;

public class g6_firstEat : MonoBehaviour {

	// Use this for initialization
	void Start () {
        timerManager.GetInstance().addTimer(8.0f,over);
	}
    void over(int id,object obj)
    {
        SQLManager.GetInstance().addCanOpenName("15",5,6);
        GameObject.Find("scene5").transform.Find("btn_15").gameObject.SetActive(true);
        Destroy(gameObject);
    }
	
}
