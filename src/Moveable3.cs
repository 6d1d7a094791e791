/*
 * Wraps iTween.MoveTo in overloads. The two-argument and ease-type overloads reach the full one,
 * which uses a linear or given ease, this object as completion target and an empty Property.
 */
using UnityEngine;
using System.Collections;

	public class Moveable3 : MonoBehaviour 
	{
		public void Move(float time, Vector3 position)
		{
			Move(time, position, iTween.EaseType.linear);
		}

		public void Move(float time, Vector3 position, iTween.EaseType easeType, GameObject targetOnComplete, Property props)
		{
			// On completion, iTween sends "OnMove_Complete" to targetOnComplete with props as its
			// argument, so the target needs a method of that name. The isLocal overload sets no
			// completion callback.
			Hashtable hash = iTween.Hash("position", position
                    ,"time", time
                    ,"easetype", easeType
                    ,"oncomplete", "OnMove_Complete"
                    ,"oncompletetarget", targetOnComplete
                    ,"oncompleteparams", props
			        );
			iTween.MoveTo(gameObject, hash);
		}

		public void Move(float time, Vector3 position, bool isLocal)
		{
			Hashtable hash = iTween.Hash("position", position
                    ,"time", time
                    ,"easetype", iTween.EaseType.linear
                    ,"islocal", isLocal
			        );
			iTween.MoveTo(gameObject, hash);
		}

		public void Move(float time, Vector3 position, iTween.EaseType easeType)
		{
			Move(time, position, easeType, gameObject, new Property());
		}
	}
