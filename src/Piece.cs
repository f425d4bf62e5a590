/*
 * A clickable board tile: it keeps its grid cell (X, Y), its image Id and the layout numbers used
 * to place it. A click goes to GameClassical when that instance exists and its CanClick is set,
 * and otherwise to GameBoard if it exists. ResetPosition turns the grid cell into a local
 * position. The overload with no arguments replays the stored layout, so the full overload must
 * run first.
 */
using UnityEngine;

public class Piece : MonoBehaviour {
	public int Id;
	public int X;
	public int Y;
	public int height;
	public bool IsSelected;
	public UISprite ObjSelected;
	public UISprite Avatar;
	public UISprite thisSprite;
	public TweenAlpha tween;
	
	public float startPositionX;
	public float startPositionY;
	public float padding;
	public int pieceWidth;
	public int pieceHeight;
	
	void Awake()
	{
		UIEventListener.Get(gameObject).onClick = btn_Click;
	}

	// Use this for initialization
	void Start () {
	}

	
	// Update is called once per frame
	void Update () {
	}

	public void SetImage(int index, int height = 0)
	{
		ObjSelected.gameObject.SetActive(false);

		if (Avatar != null)
		{
			Id = index;
			// Sprite names are one-based, so image index 0 shows the sprite named "1".
			Avatar.spriteName = (index + 1).ToString();
			if (height > 0)
			{
				thisSprite.height = height;
				// The height is stored only when positive; the default 0 keeps the current size.
				this.height = height;
			}
		}
	}
	
	public void SetSelected(bool selected)
	{
		Avatar.gameObject.SetActive(false);
		IsSelected = selected;
		if (IsSelected)
		{
			ObjSelected.gameObject.SetActive(true);
			ObjSelected.alpha = 1;
		}
		else
		{
			ObjSelected.gameObject.SetActive(false);
			ObjSelected.alpha = 0;
		}
		
		Avatar.gameObject.SetActive(true);
	}
	
	public void btn_Click(GameObject go)
	{
		// When GameClassical exists but blocks clicks, the click passes to GameBoard only if that
		// instance exists.
		if (GameClassical.Instance != null && GameClassical.Instance.CanClick)
		{
			GameClassical.Instance.Piece_Click(this);
		}
		else if (GameBoard.Instance != null)
		{
			GameBoard.Instance.Piece_Click(this);
		}
	}
	
	public void Destroy()
	{
		this.Recycle();
	}
	
	public void RecyclePiece(float time)
	{
		gameObject.Recycle();
	}

	public override string ToString ()
	{
		return "(" + X + "," + Y+ "," + Id + ")";
	}

	public void PlaySelectedAnim()
	{
		this.ObjSelected.gameObject.SetActive(true);
		this.tween.Play();
	}

	public void DisableAnimation()
	{
		tween.enabled = false;
		ObjSelected.gameObject.SetActive(false);
		// Alpha goes back to 1 so that a later selection or animation starts fully visible.
		ObjSelected.alpha = 1;
	}

	public void ResetPosition(float startPositionX, float startPositionY, int pieceWidth, int pieceHeight, float padding)
	{
		this.startPositionX = startPositionX;
		this.startPositionY = startPositionY;
		this.pieceWidth = pieceWidth;
		this.pieceHeight = pieceHeight;
		this.padding = padding;
		// Each column adds one width and one padding after the first, offset by the start; for
		// example, start 300, width 60, padding 4 and X 2 give -300 + 120 + 4 = -176.
		float x = -startPositionX + X * pieceWidth + (X - 1) * padding;
		float y = -startPositionY + Y * pieceHeight + (Y - 1) * padding;
		gameObject.transform.localPosition = new Vector3(x, y, 0);
	}

	public void ResetPosition()
	{
		// Reuses the values stored by the last full call, all zero if none was made.
		ResetPosition(startPositionX, startPositionY, pieceWidth, pieceHeight, padding);
	}
}
