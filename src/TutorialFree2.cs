/*
 * Plays a longer hint by queueing steps on the SequenceAction component of the same object: the
 * thumb child goes first to bonusZone's wood/wood and then to the ball. One second after Start,
 * InitPosition stores that switcher's world position and calls StartTutorial only if the switcher
 * exists. StartTutorial queues ShowFinger, whose callback OnComplete_ShowFinger queues the
 * switcher steps (TakeObject, PutSwitcher), then the ball steps (TakeObject, PutBall), each
 * followed by a 0.5 s Delay, and a closing HideFinger. HideFinger's callback, or any
 * FingerGestures drag while enabled, deactivates the object, and a drag also clears the queue.
 */
using UnityEngine;

public class TutorialFree2 : MonoBehaviour
{

    /// <summary>
    /// Must be assigned, because InitPosition reads bonusZone.transform and throws when it is
    /// unset.
    /// </summary>
    public GameObject bonusZone;
    /// <summary>
    /// Captured once, one second after Start; the first MoveObject step sends the thumb here even
    /// if the switcher has moved since.
    /// </summary>
    private Vector3 positionSwitcher;
    private SequenceAction actionList;

    // Use this for initialization
    void Start()
    {
        actionList = GetComponent<SequenceAction>();
        Invoke("InitPosition", 1f);
    }

    void InitPosition() {
        Transform switcher = bonusZone.transform.FindChild("wood/wood");
        // Without a wood/wood child nothing is queued, and the object stays active and still
        // answers drags.
        if (switcher != null)
        {
            positionSwitcher = switcher.position;
            StartTutorial();
        }
    }

    void OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        Deactivate();
        actionList.Clear();
    }

    void OnEnable()
    {
        FingerGestures.OnDragBegin += OnDragBegin;
    }

    void OnDisable()
    {
        FingerGestures.OnDragBegin -= OnDragBegin;
    }

    void StartTutorial() {
        GameObject indestructibleObjectList = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST);
        if (indestructibleObjectList.transform.childCount > 0)
        {
            Deactivate();
            actionList.Clear();
        }
        actionList.Add(new Property(new object[] { "class", "ShowFinger", "OnComplete", "OnComplete_ShowFinger", "OnCompleteTarget", gameObject }));
    }

    private void OnComplete_FadeIn() {
    }

    void OnComplete_ShowFinger() {
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // A missing thumb child throws here, after only the first Delay has been queued.
        GameObject go = transform.FindChild("thumb").gameObject;    

        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", positionSwitcher }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "TakeObject", "go", "prefab/_tutorial/wood", "name", "icon" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // Like the ball positions below, put-icon is looked up while queueing, so it must already
        // exist under the root object positions.
        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/put-icon").transform.position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "PutSwitcher" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/ball").transform.position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "TakeObject", "go", "prefab/_tutorial/player", "name", "player" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));
        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/drag-ball").transform.position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "PutBall" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "HideFinger", "OnComplete", "OnComplete_HideFinger", "OnCompleteTarget", gameObject }));
    }

    private void OnComplete_HideFinger() {
        Deactivate();
    }

    private void Deactivate() {
        foreach (Transform child in transform) {
            child.gameObject.active = false;
            foreach (Transform gchild in child.transform) {
                gchild.gameObject.active = false;
            }
        }
        gameObject.active = false;
    }
}
