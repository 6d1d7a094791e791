/*
 * A Wind variant that pushes the player's rigidbody by direction × strength each physics step, but
 * only while the player is inside the trigger and its State reports metal. Leaving the trigger or
 * no longer being metal drops the reference.
 */
using UnityEngine;

	public class Gravitation : Wind 
	{
	    private Rigidbody mRigidbody;	

		void OnTriggerStay(Collider other)
		{
			if(other.name.Equals(Const.PLAYER_NAME))
			{
				// State is used without a null check, so the player object must carry one.
				State state = other.GetComponent<State>();

				if(state.IsMetal() && mRigidbody == null)
					mRigidbody = other.rigidbody;

				if(!state.IsMetal() && mRigidbody != null)
					mRigidbody = null;
			}				
		}

		void OnTriggerExit(Collider other)
		{
			if(other.name.Equals(Const.PLAYER_NAME))
				mRigidbody = null;
		}

		private void FixedUpdate()
		{
			if(mRigidbody != null)
				mRigidbody.AddForce(direction * strength);
		}
	}
