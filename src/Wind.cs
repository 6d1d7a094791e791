/*
 * While the player stays in this trigger, the first rigidbody seen is cached and pushed by
 * direction × strength each physics step, unless it is asleep. Exiting the trigger clears the
 * reference.
 */
using UnityEngine;

	public class Wind : MonoBehaviour
	{
		public float strength;
		public Vector3 direction;

	    private Rigidbody mOther;

		void Start()
		{
		}

		void OnTriggerStay(Collider other)
		{
			// The mOther == null check keeps the first rigidbody until exit, so staying in the
			// trigger never replaces it.
			if(other.name.Equals(Const.PLAYER_NAME) && mOther == null)
				mOther = other.rigidbody;
		}

		void OnTriggerExit(Collider other)
		{
			if(other.name.Equals(Const.PLAYER_NAME))
				mOther = null;
		}

		private void FixedUpdate()
		{
			if(mOther != null && !mOther.rigidbody.IsSleeping())
				mOther.AddForce(direction * strength);
		}
	}
