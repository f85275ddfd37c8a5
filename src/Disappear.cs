/*
 * Provides a public method that deactivates this component's own GameObject.
 */
using UnityEngine;

public class Disappear : MonoBehaviour {
	public void TurnOff () {
		gameObject.SetActive (false);
	}
}
