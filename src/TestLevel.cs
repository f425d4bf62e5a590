/*
 * Level-select button: shows its level number on its first child's label and, when clicked, saves
 * it as CurrentLevel in hard mode before loading scene 1.
 */
using UnityEngine;

public class TestLevel : MonoBehaviour {

	public int level;

    void Start () 
	{
		UIEventListener.Get (gameObject).onClick = Btn_Clicked;
		gameObject.transform.GetChild (0).GetComponent<UILabel> ().text = level.ToString ();
	}

	public void Btn_Clicked (GameObject sender)
	{
		Debug.Log (string.Format ("GotoLevel {0}", level));
		GameMode.Mode = Mode.Hard;
		PlayerPrefs.SetInt ("CurrentLevel", level);
        Application.LoadLevel(1);
	}
}
