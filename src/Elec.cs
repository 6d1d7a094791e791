using UnityEngine;

/// <summary>
/// Empty behaviour; it only marks objects by component.
/// </summary>
public class Elec : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
