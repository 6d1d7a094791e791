/*
 * Plays the bend clip when the player enters the trigger from above. Plays unbend when the player
 * leaves while still above it.
 */
using UnityEngine;
using System;

public class Bridge : MonoBehaviour 
{

	void OnTriggerEnter (Collider other) 
	{
		if (other.name.Equals(Const.PLAYER_NAME)) {
            if (other.transform.position.y > transform.position.y) {
                GetComponent<tk2dAnimatedSprite>().Play("bend");
            }
        }
	}
	
    void OnTriggerExit(Collider other)
    {
		if (other.name.Equals(Const.PLAYER_NAME)) {
            if (other.transform.position.y > transform.position.y) {
                GetComponent<tk2dAnimatedSprite>().Play("unbend");
            }
        }
    }
}
