/*
 * Base for the ball's material states. Enter saves the body's mass and applies the state's own
 * mass. Exit restores the saved mass and reapplies the public drag fields. Subclasses override the
 * water, thorn and web hooks, and by default a web puts the body to sleep. Restore sets the
 * default physics material and asks ManagerState to switch to the default class, unless this state
 * is already the default.
 */
using UnityEngine;

public class State : MonoBehaviour {

    protected string[] mAnimationList;
    protected string mNameState;
    protected string mNameMaterial;
    protected float mOldMass = 1f;
    protected float mMass = 1f;
	public float drag = Const.BALL_DRAG_DEFAULT;
	public float angularDrag = Const.BALL_ANGULAR_DRAG_DEFAULT;

	public virtual void Enter() {
    	mOldMass = rigidbody.mass;
    	rigidbody.mass = mMass;
    }
    public virtual void Exit() {
		rigidbody.mass = mOldMass;
		// After restoring, the saved mass falls back to 1, which an Exit without a preceding Enter
		// would apply.
		mOldMass = 1f;
		UpdateDrag(drag, angularDrag);
	}
	public virtual void WaterIn() {}
	public virtual void WaterOut() {}
	public virtual void WaterStay() {}
	public virtual void ThornIn() {}
	public virtual void WebIn() {
		rigidbody.Sleep();
	}

	private void UpdateDrag(float drag, float angularDrag) {
		rigidbody.drag = drag;
		rigidbody.angularDrag = angularDrag;
	}

	public void Restore() {
		if (IsDefault()) {
			return;
		}
		ApplyDefaultMaterial();
		GetComponent<ManagerState>().StartChangeState(Const.STATE_DEFAULT_CLASS);
	}

    public string[] GetAnimationList() {
        return mAnimationList;
    }

    public bool IsWood() {
        return mNameState.Equals(Const.STATE_WOOD_NAME);
    }

    public bool IsMetal() {
        return mNameState.Equals(Const.STATE_METAL_NAME);
    }

    public bool IsFire() {
        return mNameState.Equals("fire");
    }

    public bool IsDefault() {
        return mNameState.Equals(Const.STATE_DEFAULT_NAME);
    }

    public PhysicMaterial GetMaterial() {
        // Loads physic-material/ plus the material name from Resources. The result is null if no
        // such asset exists.
        return (PhysicMaterial)  Resources.Load("physic-material/" + mNameMaterial);
    }

    private void ApplyDefaultMaterial() {
    	collider.material = GetDefaultMaterial();
    }

    private PhysicMaterial GetDefaultMaterial() {
        return (PhysicMaterial) Resources.Load("physic-material/default");
    }

    public void FixedUpdate() {}

    public string GetNameState() {
        return mNameState;
    }
}
