/*
 * BReplay variant that subscribes OnClick to the tk2dUIItem click event while enabled and removes
 * it when disabled.
 */
using UnityEngine;

public class BReplay2 : BReplay {
	
	private tk2dUIItem button;
	
	protected void Awake() {
		button = GetComponent<tk2dUIItem>();
	}
	
	private void OnEnable () {
		button.OnClick += OnClick;
	}
	
	private void OnDisable () {
		button.OnClick -= OnClick;
	}
}
