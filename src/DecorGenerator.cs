/*
 * At start, places random decoration sprites on this object's child ground pieces, parenting them
 * under the "decor-before-ball" object.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecorGenerator : MonoBehaviour {

	public List<string> spriteList;

	private Transform mParent;

	// Use this for initialization
	void Start () {
		mParent = GameObject.Find("decor-before-ball").transform;
		Generate();
	}

	public void Generate () {
		foreach (Transform geo in transform) {
			tk2dSprite spriteGeo = geo.GetComponent<tk2dSprite>();
			// Children without a tk2dSprite are skipped, and the int Random.Range(0, 8) returns 0
			// to 7, so about one piece in eight gets no decor.
			if(spriteGeo == null || Random.Range(0, 8) == 0) {
				continue;
			}
			Bounds bounds = spriteGeo.GetBounds();
			// Only pieces whose sprite bounds have a horizontal half-width of exactly 100 get
			// decor.
			if(bounds.extents.x == 100) {
				GameObject decor = (GameObject) Instantiate(Resources.Load("prefab/_ground/_decor/decor"));
				decor.transform.parent = mParent;
				decor.transform.position = new Vector3(geo.position.x, geo.position.y, 0);
				tk2dSprite sprite = decor.GetComponent<tk2dSprite>();
				decor.AddComponent<RandomRotate>();
				// The int Range upper bound is exclusive, so every entry of spriteList can be
				// picked.
				sprite.spriteId = sprite.GetSpriteIdByName(spriteList[Random.Range(0, spriteList.Count)]);
			}
		}
	}
	
}
