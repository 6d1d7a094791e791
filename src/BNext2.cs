/*
 * BNext variant that hooks OnClick to the tk2dUIItem click event only while enabled.
 */
using UnityEngine;

public class BNext2 : BNext {
	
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
