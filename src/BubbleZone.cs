/*
 * Keeps a pool of fifteen bubbles spawned at random points along the bottom edge of this object's
 * collider and, every 0.5 to 2 seconds, relaunches one idle bubble from its spawn point. Start
 * fills the pool and starts the self-rescheduling Bubble timer, which asks getBubble for the first
 * inactive pooled bubble.
 */
using UnityEngine;

public class BubbleZone : MonoBehaviour {
	
	private Transform mTransformThis;
	private Collider mColliderThis;
	
	private BubbleInfo[] mBubbles;
	private int mSize;
	
	// Use this for initialization
	void Start (){
		mSize = 15;
		// Set before the loop because CreateBubble reads both.
		mTransformThis = this.transform;
		mColliderThis = this.collider;
		mBubbles = new BubbleInfo[mSize];
		for(int i=0;i<mSize;i++){
			BubbleInfo info = new BubbleInfo();
			info.bubbleGO = CreateBubble();
			info.bubbleGO.name = i.ToString();
			info.transform = info.bubbleGO.transform;
			info.localPosition = info.transform.localPosition;
			info.bubbleClass = info.bubbleGO.GetComponent<Bubble>();
			mBubbles[i] = info;
		}
		Invoke("Bubble",Random.Range(0.5f,2f));
	}
	
	private void Bubble(){
		// Rescheduled first so the timer keeps running even when every bubble is busy and the call
		// returns early.
		Invoke("Bubble",Random.Range(0.5f,2f));
		BubbleInfo info = getBubble();
		if(info==null)return;
		info.transform.localPosition = info.localPosition;
		info.bubbleClass.ScaleUp();
	}

	private BubbleInfo getBubble(){
		for(int i=0;i<mSize;i++){
			// An inactive bubble counts as free; null comes back when all fifteen are active.
			if(!mBubbles[i].bubbleGO.active){
				return mBubbles[i];
			}
		}
		return null;
	}
	
	private GameObject CreateBubble(){
		float extentW = this.collider.bounds.extents.x;
		float left = mTransformThis.position.x-extentW;
		float right = mTransformThis.position.x+extentW;
		// Example: center x 4 with half-width 3 gives an x between 1 and 7.
		float x = UnityEngine.Random.Range(left,right);
		Vector3 position = new Vector3(x,mTransformThis.position.y-mColliderThis.bounds.extents.y,mTransformThis.position.z);
		GameObject bubbleGO  = (GameObject)GameObject.Instantiate(Resources.Load("prefab/_gameobject/bubble-break"),
													  position,
													  Quaternion.identity);
		bubbleGO.transform.FindChild("animation").GetComponent<tk2dSprite>().scale = Vector3.zero;
		bubbleGO.transform.parent = mTransformThis;
		Bubble bubbleClass  = bubbleGO.GetComponent<Bubble>();
		// The travel distance is the full collider height.
		bubbleClass.SetDistance(this.collider.bounds.extents.y*2f);
		bubbleClass.Deactivate();
		return bubbleGO;
	}
	
	class BubbleInfo{
		public GameObject bubbleGO;
		public Bubble bubbleClass;
		public Vector3 localPosition;
		public Transform transform;
	}
}
