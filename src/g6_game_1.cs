/*
 * On Awake, updates put-item state "g6_s4_1_canGet_putop_1" through SQLManager's
 * ChangePutItemState_canGet.
 */
using UnityEngine;

public class g6_game_1 : MonoBehaviour 
{
    void Awake()
    {
        SQLManager.GetInstance().ChangePutItemState_canGet("g6_s4_1_canGet_putop_1", 6, 4, "g6_gem1,null");
    }
	void Update () 
    {
	
	}
}
