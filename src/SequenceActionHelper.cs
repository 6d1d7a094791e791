/*
 * Builds CreateToolTip descriptions and queues them on the main camera's SequenceAction.
 */
using UnityEngine;

public class SequenceActionHelper : MonoBehaviour
{
    /// <summary>
    /// Adds the component if it is missing; only CreateToolTip(Property) uses this path, and the
    /// magic overloads need the component already present.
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
        // A size of 1 makes CreateToolTip show textId itself as a single page.
        sketchProperty.Add("size", sizeTip);
        CreateToolTipForMagic(tipId, sketchProperty);
    }

    public static void CreateToolTipForMagic(string textId, Property props)
    {
        // The tooltip starts at "magic-position" and moves 60 units right and 60 up.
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
