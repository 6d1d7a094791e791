/*
 * Runs a finger demonstration through SequenceAction. The finger moves to the bubble, carries it
 * to "put-icon" and drops it, then takes the player icon to "drag-ball" and drops it. A 0.5 second
 * Delay separates each step. Any drag by the player hides the tutorial and clears the queue.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public GameObject bonusZone; 

    private Vector3 positionBubble;
    private SequenceAction actionList;

	// Use this for initialization
	void Start () {
        actionList = GetComponent<SequenceAction>();
        Transform bubble = bonusZone.transform.Find("bubble/bubble");
        if (bubble != null)
        {
            positionBubble = bubble.position;
            // Without that bubble, no tutorial starts.
            Invoke("StartTutorial", 1f);
        }
    }

    void OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        Deactivate(); 
        // Clear removes only queued steps, not the running one; deactivating this object also ends
        // the drag subscription through OnDisable.
        actionList.Clear();
    }

    void OnEnable() {
        FingerGestures.OnDragBegin += OnDragBegin;
    }

    void OnDisable() {
        FingerGestures.OnDragBegin -= OnDragBegin;
    }

    void StartTutorial() {
        GameObject indestructibleObjectList = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST); 
        // With objects already in that list, the tutorial hides and clears, yet ShowFinger is
        // still queued afterwards.
        if (indestructibleObjectList.transform.childCount > 0) {
            Deactivate();
            actionList.Clear();
        }
        // Once the finger has faded in, its description names OnComplete_ShowFinger on this object
        // as the callback.
        actionList.Add(new Property(new object[] { "class", "ShowFinger", "OnComplete", "OnComplete_ShowFinger", "OnCompleteTarget", gameObject }));
    } 

    private void OnComplete_FadeIn() {
    }
 
    void OnComplete_ShowFinger() {
		actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // ShowFinger puts "thumb" under Const.SEQUENCE_ACTION_OBJECT, so this object must be that
        // one.
        GameObject go = transform.FindChild("thumb").gameObject;

        // A speed of 1 makes each move take one second.
        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", positionBubble }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // The bubble is named "icon" so PutSwitcher can move it off the thumb.
        actionList.Add(new Property(new object[] { "class", "TakeObject", "go", "prefab/_tutorial/bubble", "name", "icon" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

		actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/put-icon").transform.position }));
		actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "PutSwitcher" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

		actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/ball").transform.position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

		// The icon is named "player" so PutBall can destroy it.
		actionList.Add(new Property(new object[] { "class", "TakeObject", "go", "prefab/_tutorial/player", "name", "player" }));
		actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));
		actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/drag-ball").transform.position }));
		actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "PutBall" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // The last step's callback hides the tutorial.
        actionList.Add(new Property(new object[] { "class", "HideFinger", "OnComplete", "OnComplete_HideFinger", "OnCompleteTarget", gameObject }));
	}

    private void OnComplete_HideFinger() {
        Deactivate();
    }

    private void Deactivate() {
        // Hides only two levels of children, then the object itself.
        foreach (Transform child in transform) {
            child.gameObject.active = false;
            foreach (Transform gchild in child.transform) {
                gchild.gameObject.active = false;
            }
        }
        gameObject.active = false;
    }
}
