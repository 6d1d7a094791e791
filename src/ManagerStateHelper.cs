/*
 * When the object named Const.PLAYER_NAME enters this trigger, it asks that object's ManagerState
 * to change to changeStateTo. It then destroys itself, so it fires only once.
 */
using UnityEngine;

public class ManagerStateHelper : MonoBehaviour 
{

	public string changeStateTo = string.Empty; 
	
	void OnTriggerEnter(Collider other)
	{
		if(!other.name.Equals(Const.PLAYER_NAME))
			return;
		
		// The player object is assumed to have a ManagerState.
		ManagerState managerStateBall = other.GetComponent<ManagerState>();
		managerStateBall.StartChangeState(changeStateTo);
		
		Destroy(this.gameObject);
	}	
}
