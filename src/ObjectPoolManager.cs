using UnityEngine;

[RequireComponent(typeof(ObjectPool))]
public class ObjectPoolManager : MonoBehaviour {

	public static ObjectPoolManager Instance;//Global variable contain single instance of this class - this is use for singleton pattern, which can ensure there are only 1 instance of this class in our game.
	public Piece PrfPiece;// Keep prefab of game item
	public GameObject PrfLine;// Keep prefab of line - use to connect 2 item

	/// <summary>
	/// Awake fills both pools before any Start runs, so other scripts can spawn pieces and lines
	/// from their own Start.
	/// </summary>
	void Awake () {
		Instance = this;
		//Create pool for object
		PrfPiece.CreatePool (144);//Create pool for GameItem with 144 instances
		PrfLine.CreatePool (3);//Create pool for Line with 3 instances
	}

}
