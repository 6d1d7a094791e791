/*
 * On each OnDragMove it turns the handle's local x offset into a percent of the maximum drag,
 * which Ball uses for the kick, and shows that percent as text.
 */
using UnityEngine;

public class BallStrength : MonoBehaviour {	
	
	public Transform dragable;
	
	private tk2dTextMesh mTextMesh;
	private BallDragable mBallDragable;
	
	public int percent;
	public int distance;
	public int distanceMax;
	
	public float currentDistance;
	
	void Start()
	{
		mTextMesh = GetComponent<tk2dTextMesh>();
		mBallDragable = dragable.gameObject.GetComponent<BallDragable>();
		
		// Cast to int, so a drag distance of 350.9 gives 350.
		distanceMax = (int)mBallDragable.distance;
	}
	
	void OnDragMove()
	{
		currentDistance = Mathf.Abs(mBallDragable.transform.localPosition.x);
		
		if(currentDistance > distanceMax)
			currentDistance = distanceMax;
		
		// For example, with a maximum of 350 and an offset of 175, 175 * 100 / 350 gives 50.
		percent = Utils.IsEquals(currentDistance,distanceMax) ? 100 : Mathf.FloorToInt(currentDistance * 100 / distanceMax);
		
		// At 100 percent the value is a fixed 350; otherwise it is floor(max * percent / 100) in
		// integer math.
		distance = percent == 100 ? 350 : Mathf.FloorToInt(distanceMax*percent/100);
		
		mTextMesh.text = percent.ToString();
		mTextMesh.Commit();
	}
	
}
