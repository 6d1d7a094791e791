/*
 * Runs queued action descriptions one at a time. Each "class" value is added as a CustomAction
 * component and given its Property. The component is polled each frame, then destroyed, and the
 * next one starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class SequenceAction : MonoBehaviour
{
    private CustomAction mAction;
    List<Property> actionList = new List<Property>();

    public void Add(Property actionArgs)
    {
        actionList.Add(actionArgs);
    }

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
            // The "class" string must name a CustomAction type.
            mAction = (CustomAction)gameObject.AddComponent(actionList[0].Get<string>("class"));
            mAction.property = actionList[0];
            actionList.RemoveAt(0);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (mAction != null && mAction.IsComplete())
        {
            Destroy(GetComponent(mAction.GetType().ToString()));
            mAction = null;
            DoAction();
        }

        // Also starts a description queued while nothing was running.
        if (actionList.Count > 0 && mAction == null)
        {
            DoAction();
        }
    }
}
