/*
 * When the collider named Const.PLAYER_NAME enters this trigger, calls ThornIn on its State, if it
 * has one.
 */
using UnityEngine;

	public class BubbleBurst : MonoBehaviour 
	{
		void OnTriggerEnter(Collider other)
		{
			if(other.name.Equals(Const.PLAYER_NAME))
			{
				State state = other.GetComponent<State>();
				if(state != null)
					state.ThornIn();
			}
		}
	}
