/*
 * Builds the bonus bar: for each configured bonus kind, in name order, it creates a child
 * container that holds one stacked icon per remaining bonus, with only the top icon active. On the
 * first run no persistent list object exists yet, so one is created to survive scene loads and the
 * configured counts are used as they are. On later runs the objects kept under that persistent
 * object are reactivated and counted by kind, and those counts are subtracted from the configured
 * ones. Start then sizes the background and collider to the number of kinds and maps each
 * container name to its BonusContainer, the map that DropBonus uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusZone : MonoBehaviour
{
	/// <summary>
	/// The persistent object, found by name in Start or made by CreateIndestructibleObject; its
	/// children are the bonuses counted against the configured amounts.
	/// </summary>
	private GameObject mIndestructibleObject;
	private Transform mTransformIO;
	/// <summary>
	/// Local position of the first container; each later container sits mOffsetIcon further along
	/// x.
	/// </summary>
	private Vector3 mInitialPosition = new Vector3(3.3f, 2.35f, 0.0f);
	private float mOffsetIcon = 6.2f;

	/// <summary>
	/// Configured kinds and counts; Start sorts them by name, so container order and index follow
	/// that order.
	/// </summary>
	[SerializeField]
	public List<BonusInfo> bonusInfo = new List<BonusInfo>();

	/// <summary>
	/// Maps a bonus name to its BonusContainer; it is filled at the end of Start.
	/// </summary>
	private Property mBonusContainerMap = new Property();

	[System.Serializable]
	public class BonusInfo
	{
		public string name;
		public int count;
	}
	
	private void Start() {
		mIndestructibleObject = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST);
		bonusInfo.Sort(SortBonusByName);
		
		// True only when the persistent object had to be created, and in that case no stored
		// bonuses are subtracted.
		if (CreateIndestructibleObject()) {
			for (int i = 0; i < bonusInfo.Count; i++) {
				BonusInfo info = bonusInfo[i];
				CreateSwitcher(info.name, info.count, i);
			}
		}
		else {
			Property levelProp = new Property();
			for (int i = 0; i < bonusInfo.Count; i++) {
				BonusInfo info = bonusInfo[i];
				levelProp.Add(info.name, info.count);
			}
			
			// Counts the stored objects by bonus name; two stored bonuses of one kind give that
			// kind a count of 2.
			Property globalProp = new Property();
			mTransformIO = mIndestructibleObject.transform;
			foreach (Transform transformIO in mTransformIO) {
				// Each stored object and its "collider" child are switched back on in the new
				// scene.
				transformIO.gameObject.active = true;
				transformIO.collider.enabled = true;
				
				GameObject collider = transformIO.FindChild("collider").gameObject;
				collider.active = true;
				string nameBonus = collider.GetComponent<Bonus>().GetNameBonus();
				if (globalProp.IsContainKey(nameBonus)) {
					int count = globalProp.Get<int>(nameBonus);
					globalProp.Add(nameBonus, ++count);
				}
				else {
					globalProp.Add(nameBonus, 1);
				}
			}
			
			int index = 0;
			for (int i = 0; i < bonusInfo.Count; i++) {
				BonusInfo info = bonusInfo[i];
				
				int levelCount = levelProp.Get<int>(info.name);
				int globalCount = globalProp.Get<int>(info.name);
				
				// A configured count of 3 with 1 stored gives a container of 2 icons; a zero or
				// negative result creates no icons.
				int lessCount = levelCount - globalCount;
				CreateSwitcher(info.name, lessCount, index);
				index++;
			}
		}

		Transform background = transform.FindChild("background");
		if (background != null) {
			tk2dSlicedSprite slice = background.GetComponent<tk2dSlicedSprite>();
			// The background is 125 units wide per kind plus 15, so 3 kinds give a width of 390.
			slice.dimensions = new Vector2(125.0f * bonusInfo.Count + 15.0f, slice.dimensions.y);
			
			BoxCollider bc = GetComponent<BoxCollider>();
			// The collider is 6.2 per kind wide and centred at half that width: 3 kinds give a
			// size of 18.6 and a centre of 9.3.
			bc.size = new Vector3(mOffsetIcon * bonusInfo.Count, bc.size.y, bc.size.z);
			bc.center = new Vector3(mOffsetIcon * bonusInfo.Count / 2.0f, bc.center.y, bc.center.z);
		}
		
		foreach (Transform transform in transform) {
			if (transform.name.Equals("background")) {
				continue;
			}
			
			// Every child except "background" is mapped by its name, which CreateSwitcher set to
			// the bonus name.
			mBonusContainerMap.Add(transform.name, transform.GetComponent<BonusContainer>());
		}
	}
	
	/// <summary>
	/// Orders entries by name using string.CompareTo.
	/// </summary>
	private static int SortBonusByName(BonusZone.BonusInfo info1, BonusZone.BonusInfo info2) {
		return info1.name.CompareTo(info2.name);
	}
	
	/// <summary>
	/// Creates a container named after the bonus that holds count icons, all placed at the
	/// container's origin.
	/// </summary>
	private void CreateSwitcher(string name, int count, int index) {
		GameObject containerObj = (GameObject) Instantiate(Resources.Load("prefab/_bonus/bonusContainer"));
		containerObj.transform.parent = transform;
		BonusContainer container = containerObj.AddComponent<BonusContainer>();
		container.count = count;
		containerObj.name = name;
		
		Vector3 position = new Vector3(mInitialPosition.x + mOffsetIcon * index, mInitialPosition.y, -0.1f);
		// Only the x of position is used, with y fixed at 2.33 and z at 0; for example, index 2
		// gives x = 3.3 + 12.4 = 15.7.
		containerObj.transform.localPosition = new Vector3(position.x, 2.33f, 0);
		
		for (int i = 0; i < count; i++) {
			GameObject objBonus = (GameObject)Instantiate(Resources.Load("prefab/_bonus/icon"), Vector3.zero, Quaternion.identity);
			objBonus.transform.parent = containerObj.transform;
			
			// set clip for sprite animator
			tk2dSpriteAnimator sprite = objBonus.GetComponent<tk2dSpriteAnimator>();
			sprite.DefaultClipId = sprite.GetClipIdByName("icon-" + name);
			sprite.SetFrame(0);
			
			// add collider and disable it
			GameObject collider = objBonus.transform.FindChild("collider").gameObject;
			// The component type name is the capitalised bonus name plus "Bonus"; the as cast
			// gives null if the added component is not a Bonus.
			Bonus bonus = collider.AddComponent(ToUpperFirstLetter(name) + "Bonus") as Bonus;
			bonus.enabled = false;
			
			objBonus.name = name;
			objBonus.transform.localPosition = Vector3.zero;
			// Every icon except the last is hidden, so exactly one icon shows on each non-empty
			// stack.
			if (i != count - 1) {
				objBonus.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Returns an empty string for null or empty input; otherwise only the first character is
	/// upper-cased, so "abc" becomes "Abc".
	/// </summary>
	public string ToUpperFirstLetter(string source) {
		if (string.IsNullOrEmpty(source)) {
			return string.Empty;
		}
		char[] letters = source.ToCharArray();
		letters[0] = char.ToUpper(letters[0]);
		return new string(letters);
	}

	/// <summary>
	/// Returns true only when it creates the object; DontDestroyOnLoad keeps it alive across scene
	/// loads, so later Start calls find it by name.
	/// </summary>
	private bool CreateIndestructibleObject() {
	    bool result = false;
		if (mIndestructibleObject == null) {
			result = true;
	        mIndestructibleObject = new GameObject (Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST);
	        mIndestructibleObject.transform.position = Vector3.zero;
	        DontDestroyOnLoad(mIndestructibleObject);
		}
		return result;
	}
	
	/// <summary>
	/// Moves a dropped bonus into the container for its kind and puts it there; the bonus's parent
	/// is the icon object whose "collider" child carries the Bonus, as built in CreateSwitcher.
	/// </summary>
	public void DropBonus(Bonus bonus) {
		BonusContainer container = mBonusContainerMap.Get<BonusContainer>(bonus.GetNameBonus());
		
		// A non-empty container first hides its current visible icon, so the dropped one becomes
		// the only visible icon.
		if (container.count != 0) {
			DeactivateBonus(container.transform);
		}
		
		bonus.transform.parent.transform.parent = container.transform;
		bonus.transform.parent.transform.position = container.transform.position;
		
		container.Put();
	}
	
	/// <summary>
	/// Hides the first active child whose name matches the container's, which is an icon named
	/// after the same bonus, and stops after that one.
	/// </summary>
	private void DeactivateBonus(Transform transformContainer) {
		foreach(Transform transform in transformContainer) {
			if (transform.gameObject.active && transform.name.Equals(transformContainer.name)) {
				transform.gameObject.SetActiveRecursively(false);
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows the first inactive child in child order; if all children are active, nothing changes.
	/// </summary>
	public void ActivateNextBonus(Transform transformContainer) {
		foreach(Transform transform in transformContainer) {
			if (!transform.gameObject.active) {
				transform.gameObject.SetActiveRecursively(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Forwards to each child that has a BonusContainer and skips all the others.
	/// </summary>
	public void DeActivate() {
		foreach (Transform transform in this.transform) {
			
			BonusContainer container = transform.GetComponent<BonusContainer>();
			if (container != null) {
				container.DeActivateBonus();
			}
		}
	}
	
	/// <summary>
	/// Forwards to each child that has a BonusContainer and skips all the others.
	/// </summary>
	public void Activate() {
		foreach (Transform transform in this.transform) {
			
			BonusContainer container = transform.GetComponent<BonusContainer>();
			if (container != null) {
				container.ActivateBonus();
			}
		}
	}
}
