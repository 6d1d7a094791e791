/*
 * Cycles paths the same way as MoveByPath, but looks them up through iTweenPathChild. An empty
 * pathList makes Move return without moving.
 */
using UnityEngine;

	public class MoveByPathChild : MoveByPath 
	{
		void Start()
		{
			Move();
		}

		protected override void Move()
		{
			if(pathList.Length == 0)
				return;

			iTween.MoveTo(gameObject, 
                iTween.Hash(
                "path", iTweenPathChild.GetPath(pathList[mIndexPath])
                ,"time",time
                ,"easetype", iTween.EaseType.linear
                ,"oncomplete","OnCompleteMove"
                ,"looptype", loop
			    ));

			++mIndexPath;
			if(mIndexPath >= pathList.Length)
				mIndexPath = 0;

		}
	}
