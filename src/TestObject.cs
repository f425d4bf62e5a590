/*
 * Hides its own GameObject as soon as it awakes.
 */
using UnityEngine;

public class TestObject : MonoBehaviour {

	void Awake () {
		gameObject.SetActive (false);
	}

}
