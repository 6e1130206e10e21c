/*
 * Shows exactly one of two game objects, onState or offState, through the write-only IsOn
 * property.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour {

	public GameObject onState;
	public GameObject offState;

	public bool IsOn {
		set {
			if (value) {
				onState.SetActive (true);
				offState.SetActive (false);
			} else {
				onState.SetActive (false);
				offState.SetActive (true);
			}
		}
	}
}
