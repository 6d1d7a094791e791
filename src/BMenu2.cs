/*
 * BMenu variant whose OnClick runs from the tk2dUIItem click event, subscribed while enabled and
 * removed when disabled.
 */
using UnityEngine;

public class BMenu2 : BMenu {
	
	private tk2dUIItem button;
	
	/// <summary>
	/// Awake runs before OnEnable, so the item is cached before it is subscribed to.
	/// </summary>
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
