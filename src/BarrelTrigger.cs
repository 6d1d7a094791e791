/*
 * Reacts when the player enters the barrel's trigger. A fast enough hit smashes the barrel and
 * shows the excellent magic tooltip. A slower hit shows the bad tooltip, but only the first time.
 * The Property keys match this class's handler names, which make the magic sprite talk or idle.
 * When the tooltip closes, its id decides between the next level and a replay.
 */
using UnityEngine;

public class BarrelTrigger : MonoBehaviour
{
	private bool mShowTip = false;

	void OnTriggerEnter (Collider other)
	{
        if (!other.gameObject.name.Equals(Const.PLAYER_NAME)) {
            return;
        }

        // Only positive x velocity above 400 counts, so a fast leftward hit takes the slower
        // branch.
        if (other.rigidbody.velocity.x > 400) {
            transform.parent.GetComponent<Barrel>().Bang();
            Property prop = new Property();
            prop.Add("ToolTip_OnClose_Complete", gameObject);
            prop.Add("ToolTip_OnType_Start", gameObject);
            prop.Add("ToolTip_OnType_Complete", gameObject);
            SequenceActionHelper.CreateToolTipForMagic("magic-barrel-excellent", prop);
            // Removing the trigger collider stops any further entries after the smash.
            Destroy(collider);
        } else if(!mShowTip) {
			mShowTip = true;
            Property prop = new Property();
            prop.Add("ToolTip_OnClose_Complete", gameObject);
            prop.Add("ToolTip_OnType_Start", gameObject);
            prop.Add("ToolTip_OnType_Complete", gameObject);
            SequenceActionHelper.CreateToolTipForMagic("magic-barrel-bad", prop);
        }
       
	}
    
    void ToolTip_OnType_Start(Property prop) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-talk");
    }

    void ToolTip_OnType_Complete (Property prop) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
    }

	void ToolTip_OnClose_Complete (Property prop) {
        string id = prop.Get<string>("id");
		if (id.Equals("magic-barrel-excellent")) {
			LevelLoader.Instance.NextLevel();
        } else if (id.Equals("magic-barrel-bad")) {
			LevelLoader.Instance.Replay();
		}
	}
}
