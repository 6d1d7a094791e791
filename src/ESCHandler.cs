using UnityEngine;

public class ESCHandler : MonoBehaviour {
	
	public GameObject upToMenu;
	
	private Transform cameraTransform;
	private CameraMovement cameraMovement;
    
	// Use this for initialization
	void Start () {
		cameraTransform = Camera.main.transform;
		cameraMovement = upToMenu.GetComponent<CameraMovement>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// A camera below y = -20 means a lower menu screen, so Escape scrolls up; otherwise it
			// quits.
			if (cameraTransform.position.y < -20.0f) {
				cameraMovement.Clicked();
			} else {
				Application.Quit();
			}
		}
	}
}
