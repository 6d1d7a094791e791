/*
 * Holds a drag-once flag and a current zone object for subclasses.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour 
{
	protected bool mDragOnce = false;
	protected GameObject mZone;
	
}
