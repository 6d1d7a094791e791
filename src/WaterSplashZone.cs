/*
 * Spawns one splash object at start and, whenever the player enters this trigger, moves it under
 * the player and plays it.
 */
using UnityEngine;

public class WaterSplashZone : MonoBehaviour {

	private Splash mSplash;
	private Transform mSplashTransform;

	// Use this for initialization
	void Start () {
		GameObject go  = (GameObject)GameObject.Instantiate(Resources.Load("prefab/_water/splash"),
													  new Vector3(0,0,0),
													  Quaternion.identity);
		mSplashTransform = go.transform;
		mSplash = go.GetComponent<Splash>();
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.name.Equals(Const.PLAYER_NAME)){
			// Sits a quarter of the player's collider height below its center, with z fixed at 0;
			// center y 2 and height 2 give y 1.5.
			Vector3 position = new Vector3(other.transform.position.x,other.transform.position.y-(other.collider.bounds.extents.y/2f),0);
			mSplashTransform.position = position;
			mSplash.Play();
		}
	}
}
