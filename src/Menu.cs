using UnityEngine;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true every frame the key is held, so any press of Escape quits.
		if(Input.GetKey (KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
