/*
 * Moves the object along the named iTween paths in pathList, starting in Start. Each path's
 * oncomplete calls OnCompleteMove, which starts the next path.
 */
using UnityEngine;

	public class MoveByPath : MonoBehaviour 
	{
		public string[] pathList = new string[0];
		public float time;
        public iTween.LoopType loop;

		protected int mIndexPath;

		void Start()
		{
			Move();
		}

		protected virtual void Move()
		{
			iTween.MoveTo(gameObject, 
                iTween.Hash(
				"path", iTweenPath.GetPath(pathList[mIndexPath])
                ,"time",time
                ,"easetype", iTween.EaseType.linear
                ,"oncomplete","OnCompleteMove"
                ,"looptype", loop
			    ));

			// The index is advanced after the move starts, so it names the next path. With three
			// paths the order is 0, 1, 2, 0, and so on.
			++mIndexPath;
			if(mIndexPath >= pathList.Length)
				mIndexPath = 0;

		}

		protected void OnCompleteMove()
		{
			Move();
		}
	}
