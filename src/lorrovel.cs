using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the draggable ball hidden until the "put-switcher" tooltip has been closed.
/// </summary>
public class MagicAct3 : MonoBehaviour {

    private GameObject mBallDragable;

	// Use this for initialization
	void Start () {
        mBallDragable = GameObject.Find("/ball/dragable");
        mBallDragable.active = false;

        Invoke("CreateToolTip", 1f);
    }

    /// <summary>
    /// Queues three steps in order: the magic appearance, then a tooltip at the magic position,
    /// then a tooltip near the bonus-zone wood. The three handler keys point at this object, so the
    /// methods below with matching names receive the callbacks.
    /// </summary>
    private void CreateToolTip() {
        Property propMagic = new Property();
        propMagic.Add("class", "ShowMagic");
        Camera.main.gameObject.GetComponent<SequenceAction>().Add(propMagic);

        Property property3 = new Property();
        property3.Add("ToolTip_OnClose_Complete", gameObject);
        property3.Add("ToolTip_OnType_Start", gameObject);
        property3.Add("ToolTip_OnType_Complete", gameObject);
        SequenceActionHelper.CreateToolTipForMagic("try-to-get-shore", property3);

        Property prop = new Property();
        Vector3 position = Camera.main.gameObject.transform.FindChild("bonus-zone").FindChild("wood").position;
        prop.Add("class", "CreateToolTip");
        prop.Add("textId", "put-switcher");
        // Both points share the tooltip depth. With the wood at (100, 200) the tooltip moves from
        // (100, 200) to (160, 260).
        prop.Add("initialPosition", new Vector3(position.x, position.y, Const.Z_TOOL_TIP));
        prop.Add("targetPosition", new Vector3(position.x + 60f, position.y + 60f, Const.Z_TOOL_TIP));
        prop.Add("ToolTip_OnClose_Complete", gameObject);
        prop.Add("ToolTip_OnType_Start", gameObject);
        prop.Add("ToolTip_OnType_Complete", gameObject);
        Camera.main.gameObject.GetComponent<SequenceAction>().Add(prop);
    }

    void ToolTip_OnType_Start(Property prop) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-talk");
    }

    void ToolTip_OnType_Complete(Property prop) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
    }

    void ToolTip_OnClose_Complete(Property property) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");

        string id = property.Get<string>("id");
        // Only closing the "put-switcher" tooltip enables dragging. Closing the other tooltip only
        // resets the animation.
        if (id.Equals("put-switcher")) {
            mBallDragable.active = true;
        }
    }

}
public class SequenceAction : MonoBehaviour
{
    private CustomAction mAction;
    List<Property> actionList = new List<Property>();

    public void Add(Property actionArgs)
    {
        actionList.Add(actionArgs);
    }

    /// <summary>
    /// Clear drops only items still waiting. An action already running finishes normally.
    /// </summary>
    public void Clear() {
        actionList.Clear();
    }

	// Use this for initialization
	void Start () {
        DoAction();
	}

    void DoAction()
    {
        if (actionList.Count > 0)
        {
            // The "class" value is passed to AddComponent by name, so it must name a CustomAction
            // subclass. Otherwise the cast fails.
            mAction = (CustomAction)gameObject.AddComponent(actionList[0].Get<string>("class"));
            mAction.property = actionList[0];
            actionList.RemoveAt(0);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Only one action runs at a time. When it reports completion, its component is removed and
        // the next queued item starts in the same frame.
        if (mAction != null && mAction.IsComplete())
        {
            // The component is looked up by its type name, which is the same name DoAction used to
            // add it.
            Destroy(GetComponent(mAction.GetType().ToString()));
            mAction = null;
            DoAction();
        }

        // Start runs only once. Items added while nothing is running are picked up here.
        if (actionList.Count > 0 && mAction == null)
        {
            DoAction();
        }
    }
}
public class SequenceActionHelper : MonoBehaviour
{
    /// <summary>
    /// Adds a SequenceAction to the main camera if none is there, so callers always get one.
    /// </summary>
    private static SequenceAction GetSequenceActionClass() {
        SequenceAction sequenceAction = Camera.main.gameObject.GetComponent<SequenceAction>();
        if (sequenceAction == null)
        {
            sequenceAction = Camera.main.gameObject.AddComponent<SequenceAction>();
        }
        return sequenceAction;
    }

    public static void CreateToolTipForMagic(string tipId, int sizeTip) {
        Property sketchProperty = new Property();
        sketchProperty.Add("nameToolTip", tipId);
        sketchProperty.Add("size", sizeTip);
        CreateToolTipForMagic(tipId, sketchProperty);
    }

    /// <summary>
    /// The tooltip appears at "magic-position" and moves 60 units right and 60 up, at the tooltip
    /// depth.
    /// </summary>
    public static void CreateToolTipForMagic(string textId, Property props)
    {
        Vector3 position = GameObject.Find("magic-position").transform.position;
        props.Add("class", "CreateToolTip");
        props.Add("textId", textId);
        props.Add("initialPosition", new Vector3(position.x, position.y, Const.Z_TOOL_TIP));
        props.Add("targetPosition", new Vector3(position.x + 60f, position.y + 60f, Const.Z_TOOL_TIP));
        Camera.main.gameObject.GetComponent<SequenceAction>().Add(props);
    }

    public static void CreateToolTipForMagic(string tipId) {
        CreateToolTipForMagic(tipId, 1);
    }

    public static void CreateToolTip(Property prop) {
        prop.Add("class", "CreateToolTip");
        GetSequenceActionClass().Add(prop);
    }

}
/// <summary>
/// Plays the transform animation at "magic-position". Its frame event spawns the "magic" object,
/// and completion removes the effect and starts the idle bobbing.
/// </summary>
public class ShowMagic : CustomAction {
    private tk2dAnimatedSprite mTransform;
    private tk2dAnimatedSprite mMagic;
    private float mOldSpeed;

    void Start() {
        
        GameObject backColor = (GameObject)Instantiate(Resources.Load("prefab/_ball/transform"), GameObject.Find("magic-position").transform.position, Quaternion.identity);
        backColor.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        mTransform = backColor.GetComponent<tk2dAnimatedSprite>();
        mOldSpeed = 1f;
        mTransform.animationEventDelegate = new tk2dAnimatedSprite.AnimationEventDelegate(OnEventAnimation);
        mTransform.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(OnCompleteAnimation);

        mTransform.Play();
    }

    void OnCompleteAnimation(tk2dAnimatedSprite sprite, int clipId) {
        Destroy(mTransform.gameObject);
        // Moves "magic" 10 units up, then back, forever (ping-pong). mMagic is set only by the
        // frame event, so that event must fire before the clip completes.
        iTween.MoveTo(mMagic.gameObject, iTween.Hash("position", new Vector3(mMagic.transform.position.x, mMagic.transform.position.y + 10, mMagic.transform.position.z),
                "speed", 11f,
                "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));

        Complete();
    }

    void OnEventAnimation(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
        // Spawned 1 unit further along z than the effect, at the same x and y.
        GameObject magic = (GameObject)Instantiate(Resources.Load("prefab/magic"), new Vector3(mTransform.transform.position.x, mTransform.transform.position.y, mTransform.transform.position.z + 1), Quaternion.identity);
        magic.name = "magic";
        mMagic = magic.GetComponent<tk2dAnimatedSprite>();
    }
}
/// <summary>
/// Tutorial hint. A hand takes a bubble to the "put-icon" position and then drags a player onto the
/// ball. Any drag by the player stops it.
/// </summary>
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
            // The tutorial runs only if the bonus zone has a "bubble/bubble" child. Its position
            // is saved now for the first move.
            Invoke("StartTutorial", 1f);
        }
    }

    /// <summary>
    /// Any drag ends the hint. Dropping the queued steps keeps further hint actions from starting.
    /// </summary>
    void OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        Deactivate(); 
        actionList.Clear();
    }

    void OnEnable() {
        FingerGestures.OnDragBegin += OnDragBegin;
    }

    void OnDisable() {
        FingerGestures.OnDragBegin -= OnDragBegin;
    }

    /// <summary>
    /// The Clear here runs before the ShowFinger entry is added, so that entry stays in the queue.
    /// </summary>
    void StartTutorial() {
        GameObject indestructibleObjectList = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST); 
        if (indestructibleObjectList.transform.childCount > 0) {
            Deactivate();
            actionList.Clear();
        }
        actionList.Add(new Property(new object[] { "class", "ShowFinger", "OnComplete", "OnComplete_ShowFinger", "OnCompleteTarget", gameObject }));
    } 

    private void OnComplete_FadeIn() {
    }
 
    /// <summary>
    /// The rest of the script is queued only after the finger has faded in. Every later step looks
    /// up the "thumb" child that ShowFinger creates.
    /// </summary>
    void OnComplete_ShowFinger() {
		actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        Vector3 position = positionBubble;
        GameObject go = transform.FindChild("thumb").gameObject;

        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // TakeObject names the carried object "icon", which is the name PutSwitcher looks up. Keep
        // these two in this order.
        actionList.Add(new Property(new object[] { "class", "TakeObject", "go", "prefab/_tutorial/bubble", "name", "icon" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

		actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/put-icon").transform.position }));
		actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        actionList.Add(new Property(new object[] { "class", "PutSwitcher" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

		actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", GameObject.Find("/positions/ball").transform.position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

		// The object is named "player" because PutBall removes the thumb's "player" child.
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

    /// <summary>
    /// Children and grandchildren are switched off, then this object. Deactivating this object
    /// triggers OnDisable, which unsubscribes the drag handler.
    /// </summary>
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
/// <summary>
/// Same flow as Tutorial, without the bubble step: the hand only takes the player to the ball.
/// </summary>
public class TutorialFree : MonoBehaviour
{
    private SequenceAction actionList;

    // Use this for initialization
    void Start()
    {
        actionList = GetComponent<SequenceAction>();
        Invoke("StartTutorial", 1f);
    }

    void OnDragBegin(Vector2 fingerPos, Vector2 startPos) {
        Deactivate();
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
        if (indestructibleObjectList.transform.childCount > 0) {
            Deactivate();
            actionList.Clear();
        }
        actionList.Add(new Property(new object[] { "class", "ShowFinger", "OnComplete", "OnComplete_ShowFinger", "OnCompleteTarget", gameObject }));
    }

    private void OnComplete_FadeIn() {
    }

    void OnComplete_ShowFinger() {
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        GameObject go = transform.FindChild("thumb").gameObject;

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
public class TutorialFree2 : MonoBehaviour
{

    public GameObject bonusZone;
    private Vector3 positionSwitcher;
    private SequenceAction actionList;

    // Use this for initialization
    void Start()
    {
        actionList = GetComponent<SequenceAction>();
        // Waits one second before reading the wood position. The tutorial starts only if the bonus
        // zone has "wood/wood".
        Invoke("InitPosition", 1f);
    }

    void InitPosition() {
        Transform switcher = bonusZone.transform.FindChild("wood/wood");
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

        Vector3 position = positionSwitcher;
        GameObject go = transform.FindChild("thumb").gameObject;    

        actionList.Add(new Property(new object[] { "class", "MoveObject", "speed", 1f, "go", go, "destinationPosition", position }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

        // Named "icon" so the PutSwitcher step can detach it from the thumb.
        actionList.Add(new Property(new object[] { "class", "TakeObject", "go", "prefab/_tutorial/wood", "name", "icon" }));
        actionList.Add(new Property(new object[] { "class", "Delay", "delay", 0.5f }));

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
public class HideFinger : CustomAction 
{
    void Start()
    {
        GameObject thumb = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT).transform.FindChild("thumb").gameObject;
        // The action completes only when the fade-out reports back to this component.
        thumb.GetComponent<Fader>().FadeOut(iTween.Hash("oncomplete", "OnComplete_FadeOut", "oncompletetarget", gameObject));
    }
    void OnComplete_FadeOut()
    {
        Complete();
    }
}
public class MoveObject : CustomAction
{   
    void Start()
    {
        GameObject go = property.Get<GameObject>("go");
        Vector3 destinationPosition = property.Get<Vector3>("destinationPosition");
        float speed = property.Get<float>("speed");

        // The "speed" value is passed as iTween "time", so it is a duration in seconds: 1f means
        // one second, whatever the distance.
        iTween.MoveTo(go, iTween.Hash("position", destinationPosition, "time", speed, "easetype", iTween.EaseType.linear, "oncomplete", "OnMove_Complete", "oncompletetarget", gameObject));
    }

    private void OnMove_Complete()
    {
        Complete();
    }
}
public class PutBall : CustomAction
{
   
    void Start()
    {
        // Takes the carried "player" child off the thumb and shows the open finger sprite again.
        GameObject thumb = GameObject.Find("thumb");

        tk2dSprite sprite = thumb.GetComponent<tk2dSprite>();
        GameObject icon = thumb.transform.FindChild("player").gameObject;
        Destroy(icon);
        sprite.spriteId = sprite.GetSpriteIdByName("finger");

        Complete();
    }
}
public class PutObject : CustomAction {

    void Start() {
        GameObject go = property.Get<GameObject>("goChild");
        go.transform.parent = null;

        GameObject parent = mProperty.Get<GameObject>("goParent");
        tk2dSprite sprite = parent.GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName("finger");

        Complete();
    }
}
public class PutSwitcher : CustomAction
{   
    void Start()
    {
        GameObject action = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT);
        Transform transform = action.transform;
        Transform thumb = transform.FindChild("thumb");
        Transform icon = thumb.FindChild("icon");
        // The icon is reparented to the sequence object, so it stays where it was dropped when the
        // thumb moves on.
        icon.transform.parent = action.transform;
        tk2dSprite sprite = thumb.GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName("finger");

        Complete();
    }
}
public class ShowFinger : CustomAction
{  
    void Start()
    {
        // Creates the hand under "_sequence_action_" and names it "thumb". Later actions find it
        // under that name.
        GameObject thumb = (GameObject)Instantiate(Resources.Load("prefab/_tutorial/finger"));
        thumb.name = "thumb";
        thumb.transform.parent = GameObject.Find("_sequence_action_").transform;
        thumb.transform.position = GameObject.Find("/positions/finger").transform.position;
        thumb.GetComponent<Fader>().FadeIn(iTween.Hash("oncomplete", "OnComplete_FadeIn", "oncompletetarget", gameObject));
    }

    void OnComplete_FadeIn()
    {
        Complete();
    }
}
public class TakeObject : CustomAction
{    
    void Start()
    {
        //Find GameObject
        GameObject thumb = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT).transform.FindChild("thumb").gameObject;
        string goName = property.Get<string>("go");
        //Take Object
        GameObject go = (GameObject)Instantiate(Resources.Load(goName));
        go.name = property.Get<string>("name");
        tk2dSprite sprite = go.GetComponent<tk2dSprite>();
        // Makes the carried object 70 % opaque, keeping its colour.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.7f);
        go.transform.parent = thumb.transform;
        // Centred on the thumb, 0.1 further along z.
        go.transform.localPosition = new Vector3(0, 0, 0.1f);
        tk2dSprite thumftSprite = thumb.GetComponent<tk2dSprite>();

        // The pressed-finger sprite shows the hand is holding the object.
        thumftSprite.spriteId = thumftSprite.GetSpriteIdByName("finger-press");

        Complete();
    }
}
public class TakeSwitcher : CustomAction
{   
    void Start()
    {
        //Find GameObject
        GameObject thumb = GameObject.Find("thumb");

        GameObject icon = (GameObject)Instantiate(Resources.Load("prefab/_bonus/bubble-simple"));
        icon.name = "icon";
        tk2dSprite iconSprite = icon.GetComponent<tk2dSprite>();
        Color c = iconSprite.color;
        c.a = 120 / 255f;
        iconSprite.color = c;

        icon.transform.position = thumb.transform.position;
        icon.transform.parent = thumb.transform;
        tk2dSprite thumftSprite = thumb.GetComponent<tk2dSprite>();

        thumftSprite.spriteId = thumftSprite.GetSpriteIdByName("finger-press");

        Complete();
    }
}
public class AM : MonoBehaviour
{
    private static AM mInstance;
    private float mVolumeSound = 1.0f;
    private float mVolumeMusic = 0.5f;
    private Property mClips = new Property();
    private Property mLazyClips = new Property();
    private List<KeyValuePair<string, Property>> mLoadingClips = new List<KeyValuePair<string, Property>>();

    public static bool external = false;

    public static AM Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("_AM_").AddComponent<AM>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Creates the "_AM_" object on first access. Volume, StopAll, Stop and CreateAudioSource all
    /// find it by that name, so the name must stay the same.
    /// </summary>
    void Awake()
    {
        mLazyClips = Utils.LoadFileAMLazy("xml/ogg");
    }

    public AudioSource Play(string audioClipId)
    {
        return Play(audioClipId, new Property());
    }

    public void Volume(string audioClipId, float newVolume)
    {
        Transform ac = GameObject.Find("_AM_").transform.FindChild(audioClipId);
        if (ac != null)
        {
            ac.GetComponent<AudioSource>().volume = newVolume;
        }
    }

    public void StopAll()
    {
        Transform acComponents = GameObject.Find("_AM_").transform;
        foreach (Transform ac in acComponents)
        {
            Destroy(ac.gameObject);
        }
    }

    /// <summary>
    /// Plays a clip that is already loaded at once. A clip listed only in the lazy table is loaded
    /// first. With external false it loads synchronously and plays in the same call. With external
    /// true it is queued, this call returns null, and Update plays it once the download is ready.
    /// </summary>
    public AudioSource Play(string audioClipId, Property additionalProp)
    {
        Property acProp = mClips.Get<Property>(audioClipId);
        AudioClip ac = acProp != null ? (AudioClip)acProp.Get<AudioClip>("clip") : null;
        if (ac != null)
        {
            ac.name = audioClipId;
            Property prop = new Property();
            prop.AddAll(acProp);
            prop.AddAll(additionalProp);
            AudioSource audioSource = CreateAudioSource(ac, prop);
            audioSource.Play();
            return audioSource;
        }
        else
        {
            Property result = mLazyClips.Get<Property>(audioClipId);
            if (result == null) return null;
            string fullpath = result.Get<string>("fullPath");

            if (external)
            {
                result.AddAll(additionalProp);
                WWW _www = new WWW(fullpath);
                result.Add("www", _www);
                string id = result.Get<string>("id");
                id = (id == null) ? string.Empty : id;
                // The queue key is the "id" property when it is set and non-empty, otherwise the
                // clip id. For example, clip "jump" with id "jump2" is stored and later played as
                // "jump2".
                mLoadingClips.Add(new KeyValuePair<string, Property>(String.Empty.Equals(id) ? audioClipId : id, result));
            }
            else
            {
                AudioClip _ac = (AudioClip)Resources.Load(fullpath);
                if (_ac == null) return null;
                result.Add("clip", _ac);
                mClips.Add(audioClipId, result);
                // The clip was just stored in mClips, so this recursive call takes the loaded
                // branch and recurses only once.
                return Play(audioClipId, additionalProp);
            }
        }
        return null;
    }

    public void Stop(string audioClipId)
    {
        Stop(audioClipId, new Property());
    }

    /// <summary>
    /// A non-empty "id" property takes the place of the clip id as the child name to destroy.
    /// </summary>
    public void Stop(string audioClipId, Property property)
    {
        string id = property.Get<string>("id");
        id = (id == null) ? string.Empty : id;
        audioClipId = String.Empty.Equals(id) ? audioClipId : id;
        Transform comp = GameObject.Find("_AM_").transform.FindChild(audioClipId);
        if (comp != null)
        {
            Destroy(comp.gameObject);
        }
    }

    AudioSource CreateAudioSource(AudioClip ac, Property acProp)
    {
        string id = acProp.Get<string>("id");
        id = (id == null) ? string.Empty : id;
        // A non-empty "id" replaces the clip name, and the GameObject below takes that name. Stop
        // and Volume can then find this source by the id.
        ac.name = (String.Empty.Equals(id)) ? ac.name : id;
        GameObject go = new GameObject(ac.name);
        go.transform.parent = GameObject.Find("_AM_").transform;
        Vector3 position = acProp.Get<Vector3>("position");
        go.transform.position = position;
        AudioSource audioSource = go.AddComponent<AudioSource>();
        if (acProp.Get<bool>("threeD"))
        {
            audioSource.dopplerLevel = 0.02f;
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            audioSource.maxDistance = acProp.Get<float>("maxDistance");
        }
        audioSource.clip = ac;
        float volume = acProp.Get<float>("volume");
        audioSource.volume = mVolumeSound;
        audioSource.pitch = 1.0f;
        if ("true".Equals(acProp.Get<string>("loop")))
        {
            audioSource.loop = true;
        }
        else
        {
            // A non-looping source is destroyed after the clip's length, so a 2.5 second clip
            // removes its GameObject 2.5 seconds after creation. Looping sources stay until Stop
            // or StopAll.
            Destroy(go, ac.length);
        }
        if (!acProp.Get<bool>("sound"))
        {
            audioSource.volume = mVolumeMusic;
        }
        return audioSource;
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (mLoadingClips.Count > 0)
        {
            // Removing an entry changes the list, and continuing the foreach after that would
            // throw. So each removal is followed by break, and at most one entry is handled per
            // frame.
            foreach (KeyValuePair<string, Property> pair in mLoadingClips)
            {
                Property value = pair.Value;
                WWW _www = pair.Value.Get<WWW>("www");
                if (_www == null)
                {
                    mLoadingClips.Remove(pair);
                    break;
                }
                if (_www.audioClip.isReadyToPlay)
                {
                    value.Add("clip", _www.GetAudioClip(value.Get<bool>("threeD")));
                    mClips.Add(pair.Key, value);
                    Play(pair.Key);
                    mLoadingClips.Remove(pair);
                    break;
                }
            }
        }
    }
}
