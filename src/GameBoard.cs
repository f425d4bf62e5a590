/*
 * Runs a pair-matching tile board. It sizes and deals a grid of tile kinds, lets the player pick
 * two tiles of the same kind, and removes them when a path with at most two turns joins them
 * through empty cells. Matrix is the shared state: it holds a kind id or -1 per cell and has a
 * one-cell border, so its coordinates are the 0-based piece coordinates plus one. PokemonPiece and
 * PieceLocation hold the scene objects and their positions without that border. Start reads the
 * panel's clip size before calling InitNewGame or ContinueGame, because piece scale is derived
 * from it. Piece_Click drives play through min_way, which also leaves the path's corners in
 * lstLinePoint for DrawEatLine, then calls HavePoint and checkFinish; when no pair connects,
 * HasItemToEat reshuffles kinds, and GetData and ContinueGame write and read a saved snapshot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Quan ly game - sinh ra cac pikachu..
/// Quản lý ma trận game.
/// </summary>
public class GameBoard : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently woken board.
    /// </summary>
    public static GameBoard Instance;
    /// <summary>
    /// Activated by TimeIsOut when the timer runs out.
    /// </summary>
    public GameObject finishConfirm;
	/// <summary>
	/// lbMoney and lbLevel are null-checked before every write, while lbName is read in
	/// SaveHighScore without a check.
	/// </summary>
	public UILabel lbMoney;
	public UILabel lbName;
	public UILabel lbLevel;

	/// <summary>
	/// Start overwrites this with 1 before the first board is built, and ContinueGame replaces it
	/// with the saved level.
	/// </summary>
	public int level = 10;
	//So phan tu toi da tren 1 hang ( bao gom 2 ben trai phai )
	private int maxRowPiece = 9;
	//So phan tu toi da tren 1 cot ( bao gom 2 ben tren duoi )
	private int maxColPiece = 16;
	// Tổng số quân có thể sử dụng.
	public int maxPokemonNum = 35;
	/// <summary>
	/// Kích thước của 1 quân cờ(pixel)
	/// </summary>
	public int pieceSize = 70;
	/// <summary>
	/// Khoảng cách giữa 2 quân cờ cạnh nhau(pixel)
	/// </summary>
	public float padding = 2;

    /// <summary>
    /// Lst các cục đá.
    /// </summary>
    public List<int> LimitPokemon = new List<int>();
    /// <summary>
    /// Lst 1 auto rand.
    /// </summary>
    public List<int> AutoRand = new List<int>();

    //Số hàng theo data.
    private int rowPiece = 8;
	//Số cột theo data.
	private int colPiece = 16;
	//Số loại quân cờ theo data.
	private int pokemonNum = 35;
	//Danh sách điểm cần vẽ.
	private List<Point> lstLinePoint = new List<Point>();
    //Thời gian hiển thị đường nối.
	private float lineTime = 0.1f;
	/// <summary>
	/// Extra length added to each line sprite's height in DrawLine, on top of the distance between
	/// the segment's two ends.
	/// </summary>
	private int ofsetLine = 20;
    //dung tìm qh giữa 2 điểm.
	private List<Point> numone = new List<Point>();
	/// <summary>
	/// numone collects the empty cells reached by rays from the first tile and numtwo those reached
	/// from the second. min_way clears and refills both on every call, and both are in Matrix
	/// coordinates.
	/// </summary>
	private List<Point> numtwo = new List<Point>();

	/// <summary>
	/// Goes up by one per matched pair in Piece_Click. It is zeroed only when InitNewGame runs at
	/// level 1, restored from the save's Coint, and reported as the score by SaveHighScore.
	/// </summary>
	public int currentMoney;
	/// <summary>
	/// GetData saves the currentTime of both countdown buttons, and ContinueGame puts a positive
	/// saved value back as startTime.
	/// </summary>
	public CountdownButton cdFind;
	public CountdownButton cdReset;
	
	/// <summary>
	/// Runs when the object loads and again from ContinueGame once the saved mode is known; a
	/// repeat call only reassigns the same Instance and limits.
	/// </summary>
	void Awake () {
		Instance = this;
		// Grid size limits per difficulty. Continue keeps the default limits until ContinueGame
		// reads the saved mode and sets them again.
		switch (GameMode.Mode) {
		// Easy caps the grid at 5 rows by 10 columns, which also bounds how far the level-based
		// growth in InitNewGame can go.
		case Mode.Easy:
			maxRowPiece = 5;
			maxColPiece = 10;
			break;
		case Mode.Normal:			
			maxRowPiece = 6;
			maxColPiece = 13;
			break;		
		// Hard repeats the field initializers, so a first Awake in Continue mode ends up with the
		// same 9 by 16 limits.
		case Mode.Hard:
			maxRowPiece = 9;
			maxColPiece = 16;
			break;		
		}
	}

	/// <summary>
	/// Removes the four board-geometry keys that Start writes; any key that is absent is skipped.
	/// </summary>
	private void DeletePlayerPrefs(){
		if (PlayerPrefs.HasKey("boardWidth"))
			PlayerPrefs.DeleteKey("boardWidth");
		if (PlayerPrefs.HasKey("boardHeight"))
			PlayerPrefs.DeleteKey("boardHeight");
		if (PlayerPrefs.HasKey("boardX"))
			PlayerPrefs.DeleteKey("boardX");
		if (PlayerPrefs.HasKey("boardY"))
			PlayerPrefs.DeleteKey("boardY");
	}
    // Use this for initialization
    void Start () {

        
        Debug.Log("Read uiPanel.finalClipRegion: " + uiPanel.finalClipRegion);
        // NGUI packs the clip region into one Vector4 as center x, center y, width, height, so z
        // and w give the area the grid is scaled to fit.
        boardX = uiPanel.finalClipRegion.x;
        boardY = uiPanel.finalClipRegion.y;
        boardWidth = uiPanel.finalClipRegion.z;
        boardHeight = uiPanel.finalClipRegion.w;

        // Stores the geometry under the same keys that DeletePlayerPrefs removes.
        PlayerPrefs.SetFloat("boardX", boardX);
        PlayerPrefs.SetFloat("boardY", boardY);
        PlayerPrefs.SetFloat("boardWidth", boardWidth);
        PlayerPrefs.SetFloat("boardHeight", boardHeight);
        Debug.Log("uiPanel.finalClipRegion: " + uiPanel.finalClipRegion);

        // A fresh run therefore starts at level 1, which also makes InitNewGame zero the money;
        // ContinueGame overwrites the level from the save.
        level = 1;
        if (GameMode.Mode != Mode.Continue)
            InitNewGame();
        else
            ContinueGame();
	}
	void Update(){
	
	}
    /// <summary>
    /// tiếp tục chơi.
    /// </summary>
    public void ContinueGame()
    {
        //Load lại dữ liệu save.
		UserData data = SaveData.Load();

		// Decodes the 1/2/3 value that GetData writes; any other stored value is treated as Hard.
		if (data.ModeEasy == 1) {
			GameMode.Mode = Mode.Easy;
		}
		else if (data.ModeEasy == 2) {
			GameMode.Mode = Mode.Normal;
		} else {
			GameMode.Mode = Mode.Hard;
		}
		// The next level's grid is capped by the saved mode's limits.
		Awake();
        // Unity's Destroy takes effect at the end of the frame, so the old pieces and lines still
        // exist while the new ones are created below.
        foreach (Transform t in this.transform)
        {
            Destroy(t.gameObject);
        }

		currentMoney = data.Coint;
		level = data.Level;
		if (lbLevel != null)
			lbLevel.text = "Level: " + level;

		if (lbMoney != null)
			lbMoney.text = currentMoney.ToString();

        // Cleared so that FinishGame's win branch reflects only the board being loaded.
        isWin = false;
        TimerCount.Instance.SetTime(data.Time);
        MainGame.Instance.mainGameState= MainGameState.PLAYING;
        
        //Xếp quân cờ data.
        this.rowPiece = data.Row;
        this.colPiece = data.Col;
        // A saved countdown of zero leaves the button's own startTime in place.
        if (data.SearchTime> 0)
        {
            this.cdFind.startTime= data.SearchTime;
        }
        if (data.ResetTime > 0)
        {
            this.cdReset.startTime = data.ResetTime;
        }

        // Scale that fits the grid in both directions. For example, with width 700 and 10 columns,
        // 10*70 + 9*2 = 718 gives x ≈ 0.975; with height 500 and 6 rows, 420 + 10 = 430 gives y ≈
        // 1.163. The smaller value, 0.975, wins and makes a piece 68.25 units.
        float x = boardWidth / ((colPiece * pieceSize) + ((colPiece - 1) * padding));
        float y = boardHeight / ((rowPiece * pieceSize) + ((rowPiece - 1) * padding));
        currentScale = Mathf.Min(x, y);
        currentPieceSize = pieceSize * currentScale;
        currentPaddingSize = padding * currentScale;

        // Half the distance between the first and last piece centers, used to center the grid on
        // the board origin. With 10 columns of 68.25 and padding 1.95: (682.5 + 17.55 - 68.25) / 2
        // = 315.9.
        float centerX = ((currentPieceSize * colPiece) + (currentPaddingSize * (colPiece - 1)) - currentPieceSize) / 2f;
        float centerY = ((currentPieceSize * rowPiece) + (currentPaddingSize * (rowPiece - 1)) - currentPieceSize) / 2f;
        // When rows times columns is odd, one column is dropped so the tiles can pair up; for
        // example 5×9 = 45 becomes 5×8 = 40. Here this happens after the centering offsets are
        // taken.
        if ((rowPiece * colPiece) % 2 == 1)
        {
            colPiece = colPiece - 1;
        }
        // A third of the cells, capped at maxPokemonNum; for example 6×12 = 72 cells gives 24
        // kinds.
        pokemonNum = (colPiece * rowPiece) / 3;
        if (pokemonNum > maxPokemonNum)
        {
            pokemonNum = maxPokemonNum;
        }

        //Chỉ thích hợp L2.
        Matrix = data.GetMatrix();
        // Both arrays are indexed [column, row] without the border, so the piece at (c, r)
        // corresponds to Matrix[c + 1, r + 1].
        PokemonPiece = new Piece[colPiece, rowPiece];
        PieceLocation = new Vector3[colPiece, rowPiece];
        for (int r = 0; r < rowPiece; r++)
        {
            for (int c = colPiece - 1; c >= 0; c--)
            {
                GameObject obj = (GameObject)Object.Instantiate(piece, transform.position, transform.rotation);
                obj.transform.parent = this.transform;
                obj.transform.localScale = new Vector3(currentScale, currentScale, 1);
                // With the numbers above, c = 0 gives -315.9 + 0 - 1.95 = -317.85 and c = 1 gives
                // -247.65. Neighbours are therefore one piece plus one padding (70.2) apart.
                float positionX = -centerX + (c * currentPieceSize) + ((c - 1) * currentPaddingSize);
                float positionY = -centerY + (r * currentPieceSize) + ((r - 1) * currentPaddingSize);
                obj.transform.localPosition = new Vector3(positionX, positionY, 0);

                Piece pObj = obj.GetComponent<Piece>();

                // Saved pieces are stored row by row, so index c + r*colPiece holds cell (c, r);
                // with 8 columns, c = 3 and r = 2 read entry 19.
                pObj.X = data.PokePiece[c + r * colPiece].X;
                pObj.Y = data.PokePiece[c + r * colPiece].Y;
                pObj.Id = data.PokePiece[c + r * colPiece].Id;

                PokemonPiece[c, r] = pObj;
                PieceLocation[c, r] = PokemonPiece[c, r].transform.localPosition;
            }
        }
        // Every cell got a piece above. Cells that the saved Matrix marks as -1 were already
        // matched, so their pieces are destroyed, and the rest take their kind from Matrix.
        for (int c = 0; c < colPiece; c++)
        {
            for (int r = 0; r < rowPiece; r++)
            {
                if (Matrix[c + 1, r + 1] != -1)
                {
                    PokemonPiece[c, r].SetImage(Matrix[c + 1, r + 1], 0);
                }
                else
                    Destroy(PokemonPiece[c, r].gameObject);
            }
        }
        
    }
    /// <summary>
    /// tạo 1 game mới.
    /// </summary>
    public void InitNewGame()
    {
        // This also removes any line sprites still parented to the board from DrawLine.
        foreach (Transform t in this.transform)
        {
            Destroy(t.gameObject);
        }
        // Only level 1 zeroes the money; a level reached through FinishGame keeps the running
        // total.
        if (level == 1)
        {
            currentMoney = 0;
        }

        if (lbLevel!=null)
            lbLevel.text = "Level: " + level;

        if (lbMoney != null)
            lbMoney.text = currentMoney.ToString();
        isWin = false;
        TimerCount.Instance.ResetTime(level);
        MainGame.Instance.mainGameState = MainGameState.PLAYING;
        // Hard ignores the level and uses the full 9×16 grid with maxPokemonNum kinds, and it
        // resets the board's scale to 1.
        if (GameMode.Mode == Mode.Hard)
        {
            this.colPiece = maxColPiece;
            this.rowPiece = maxRowPiece;
            this.transform.localScale = new Vector3(1f, 1f, 1f);
            pokemonNum = this.maxPokemonNum;
        }
        else
        {

            // In Easy and Normal the grid grows with the level: level 1 is 4×4 and level 3 is 6×6,
            // each side capped by the mode's limits. Easy at level 2 gives 5×5 = 25, which is odd,
            // so it is trimmed to 4 columns, leaving 20 cells and 10 kinds.
            colPiece = 3 + level;
            if (colPiece > maxColPiece)
            {
                colPiece = maxColPiece;
            }
            rowPiece = 3 + level;
            if (rowPiece > maxRowPiece)
            {
                rowPiece = maxRowPiece;
            }

            if ((rowPiece * colPiece) % 2 == 1)
            {
                colPiece = colPiece - 1;
            }
            // Half the cell count, so an uncapped board gets exactly one pair per kind. Normal at
            // its 6×13 cap has 78 cells, which would give 39 kinds; this is capped to 35, and
            // NewGame fills the remaining 8 cells from LimitPokemon.
            pokemonNum = (colPiece * rowPiece) / 2;
            if (pokemonNum > maxPokemonNum)
            {
                pokemonNum = maxPokemonNum;
            }
        }
        // Two cells larger in each direction than the grid, for the empty border that paths may
        // run along.
        Matrix = new int[colPiece + 2, rowPiece + 2];

        CacularMatrix = new int[colPiece + 2, rowPiece + 2];



        PokemonPiece = new Piece[colPiece, rowPiece];
        PieceLocation = new Vector3[colPiece, rowPiece];

        // checkFinish finishes only when Matrix is empty; on a freshly dealt board it returns
        // false once a connectable pair exists.
        InitPokemon();
        if (checkFinish())
        {
            FinishGame();
        }
        // Saving at the start of every new board lets Continue resume from this deal.
        UserData data = this.GetData();

        SaveData.Save(data);
    }

    private void InitPokemon()
    {
        Debug.Log("colPiece: " + colPiece + ", rowPiece: " + rowPiece);
        float x = boardWidth / ((colPiece * pieceSize) + ((colPiece - 1) * padding));
        float y = boardHeight / ((rowPiece * pieceSize) + ((rowPiece - 1) * padding));
        currentScale = Mathf.Min(x, y);
        currentPieceSize = pieceSize * currentScale;
        currentPaddingSize = padding * currentScale;

        float centerX = ((currentPieceSize * colPiece) + (currentPaddingSize * (colPiece - 1)) - currentPieceSize) / 2f;
        float centerY = ((currentPieceSize * rowPiece) + (currentPaddingSize * (rowPiece - 1)) - currentPieceSize) / 2f;

        for (int r = 0; r < rowPiece; r++)
        {
            for (int c = colPiece - 1; c >= 0; c--)
            {
                GameObject obj = (GameObject)Object.Instantiate(piece, transform.position, transform.rotation);
                obj.transform.parent = this.transform;
                obj.transform.localScale = new Vector3(currentScale, currentScale, 1);
                float positionX = -centerX + (c * currentPieceSize) + ((c - 1) * currentPaddingSize);
                float positionY = -centerY + (r * currentPieceSize) + ((r - 1) * currentPaddingSize);
                obj.transform.localPosition = new Vector3(positionX, positionY, 0);

                Piece pObj = obj.GetComponent<Piece>();
                // These 0-based grid coordinates are what Piece_Click passes to min_way and
                // HavePoint.
                pObj.X = c;
                pObj.Y = r;
                PokemonPiece[c, r] = pObj;
                PieceLocation[c, r] = PokemonPiece[c, r].transform.localPosition;
            }
        }

        // Redeals until at least one pair connects. When HasItemToEat finds none it also shuffles,
        // but the next NewGame rewrites Matrix anyway.
        do
        {
            NewGame();
        } while (!HasItemToEat());

        // Images are applied only once a playable deal has been settled.
        for (int c = 0; c < colPiece; c++)
        {
            for (int r = 0; r < rowPiece; r++)
            {
                PokemonPiece[c, r].SetImage(Matrix[c + 1, r + 1], 0);
            }
        }
    }
    /// <summary>
    /// Làm sạch bảng.
    /// </summary>
    private void Clear()
    {
        // AutoRand lists the free cells as row-major indices 0 to cells-1; index k stands for
        // column k % colPiece and row k / colPiece.
        AutoRand.Clear();
        LimitPokemon.Clear();
        for (int r = 0; r < rowPiece; r++)
        {
            for (int c = 0; c < colPiece; c++)
            {
                AutoRand.Add(r * colPiece + c);
            }
        }
        // The whole Matrix, border included, is set to -1, meaning empty.
        for (int i = 0; i < rowPiece + 2; i++)
        {
            for (int j = 0; j < colPiece + 2; j++)
            {
                Matrix[j, i] = -1;
            }
        }
        // Each kind id appears four times; with 3 kinds the list is 0,0,0,0,1,1,1,1,2,2,2,2.
        for (int i = 0; i < pokemonNum * 4; i++)
        {
            LimitPokemon.Add(i / 4);
        }
    }
    /// <summary>
    /// Start tạo quân theo thuật toán
    /// </summary>
    public void NewGame()
    {
        Clear();

        // First pass: each kind 0 to pokemonNum-1 is placed on two random free cells, which are
        // then removed from AutoRand.
        for (int i = 0; i < pokemonNum; i++)
        {
            int nextPoint = Random.Range(0, AutoRand.Count - 1);
            // Decodes a cell index into Matrix coordinates; with 4 columns, index 6 is column 2,
            // row 1, which is Matrix[3, 2].
            Matrix[AutoRand[nextPoint] % colPiece + 1, AutoRand[nextPoint] / colPiece + 1] = i;
            AutoRand.RemoveAt(nextPoint);
            nextPoint = Random.Range(0, AutoRand.Count - 1);
            Matrix[AutoRand[nextPoint] % colPiece + 1, AutoRand[nextPoint] / colPiece + 1] = i;
            AutoRand.RemoveAt(nextPoint);
        }
        // Second pass: leftover cells are filled two at a time with a kind drawn from
        // LimitPokemon, and that list entry is removed. The loop stops when cells or entries run
        // out.
        while (AutoRand.Count > 0 && LimitPokemon.Count > 0)
        {
            int pokeNumber = Random.Range(0, LimitPokemon.Count - 1);
            int nextPoint = Random.Range(0, AutoRand.Count - 1);
            Matrix[AutoRand[nextPoint] % colPiece + 1, AutoRand[nextPoint] / colPiece + 1] = LimitPokemon[pokeNumber];
            AutoRand.RemoveAt(nextPoint);
            nextPoint = Random.Range(0, AutoRand.Count - 1);
            Matrix[AutoRand[nextPoint] % colPiece + 1, AutoRand[nextPoint] / colPiece + 1] = LimitPokemon[pokeNumber];
            AutoRand.RemoveAt(nextPoint);
            LimitPokemon.RemoveAt(pokeNumber);
        }
    }
    /// <summary>kiểm tra nối được không.</summary>
    public bool min_way(int X1, int Y1, int X2, int Y2)
    {
        X1 = (X1 + 1);
        Y1 = (Y1 + 1);
        X2 = (X2 + 1);
        Y2 = (Y2 + 1);
        lstLinePoint.Clear();
        numone.Clear();
        numtwo.Clear();

        // Number marks visited cells: a positive value is the distance along a ray from the first
        // tile, and 0 means unreached.
        int[,] Number = new int[colPiece + 2, rowPiece + 2];

        for (int i = 0; i < rowPiece + 2; i++)
        {
            for (int j = 0; j < colPiece + 2; j++)
            {
                Number[j, i] = 0;
            }
        }
        bool Trai, Phai, Len, Xuong;
        Trai = Phai = Len = Xuong = true;
        // First phase: cast four rays from the first tile through empty cells and stop each one at
        // the edge or at the first occupied cell. Meeting the second tile on a ray is a straight
        // link with no turn. A ray spans at most the longer side, border cell included.
        for (int i = 1; i < Mathf.Max(colPiece, rowPiece) + 1; i++)
        {
            if (Trai == true)
            {
                if (X1 - i >= 0)
                {
                    // The target test comes before the emptiness test because the second tile's
                    // cell is occupied and would otherwise stop the ray.
                    if (X1 - i == X2 && Y1 == Y2)
                    {
                        Debug.Log("Region 1- Trai: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X1 - i, Y1] < 0)
                    {
                        Number[X1 - i, Y1] = i;
                        numone.Add(new Point(X1 - i, Y1));
                    }
                    else
                        Trai = false;

                }
                else Trai = false;
            }
            if (Phai == true)
            {
                if (X1 + i <= colPiece + 1)
                {
                    if (X1 + i == X2 && Y1 == Y2)
                    {
                        Debug.Log("Region 1- Phai: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X1 + i, Y1] < 0)
                    {
                        Number[X1 + i, Y1] = i;
                        numone.Add(new Point(X1 + i, Y1));
                    }
                    else
                        Phai = false;

                }
                else Phai = false;
            }
            if (Len == true)
            {
                if (Y1 - i >= 0)
                {
                    if (X1 == X2 && Y1 - i == Y2)
                    {
                        Debug.Log("Region 1- len: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X1, Y1 - i] < 0)
                    {
                        Number[X1, Y1 - i] = i;
                        numone.Add(new Point(X1, Y1 - i));
                    }
                    else
                        Len = false;

                }
                else Len = false;
            }

            if (Xuong == true)
            {
                if (Y1 + i <= rowPiece + 1)
                {
                    if (X1 == X2 && Y1 + i == Y2)
                    {
                        Debug.Log("Region 1- xuong: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X1, Y1 + i] < 0)
                    {
                        Number[X1, Y1 + i] = i;
                        numone.Add(new Point(X1, Y1 + i));
                    }
                    else
                        Xuong = false;
                }
                else Xuong = false;
            }

            if (Trai == false && Phai == false && Len == false && Xuong == false)
            {
                break;
            }

        }

        // Second phase: rays from the second tile. Landing on a cell the first tile's rays marked
        // positive means the two rays cross, giving a one-turn path. For example, tiles at grid
        // (0,0) and (2,1) join through corner (0,1) if (0,1) and (1,1) are empty.
        bool Trai1, Phai1, Len1, Xuong1;
        Trai1 = Phai1 = Len1 = Xuong1 = true;
        for (int i = 1; i < Mathf.Max(colPiece, rowPiece) + 1; i++)
        {
            if (Trai1 == true)
            {
                if (X2 - i >= 0)
                {
                    if (Number[X2 - i, Y2] > 0)
                    {
                        Debug.Log("Region 1- Trai: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - i - 1) + "," + (Y2 - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - i - 1, Y2 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X2 - i, Y2] < 0)
                    {
                        Number[X2 - i, Y2] = -1;
                        numtwo.Add(new Point(X2 - i, Y2));
                    }
                    else
                        Trai1 = false;
                }
                else Trai1 = false;
            }
            if (Phai1 == true)
            {
                if (X2 + i <= colPiece + 1)
                {
                    if (Number[X2 + i, Y2] > 0)
                    {
                        Debug.Log("Region 1- Trai: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 + i - 1) + "," + (Y2 - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 + i - 1, Y2 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X2 + i, Y2] < 0)
                    {
                        Number[X2 + i, Y2] = -1;
                        numtwo.Add(new Point(X2 + i, Y2));
                    }
                    else
                        Phai1 = false;
                }
                else Phai1 = false;
            }
            if (Len1 == true)
            {
                if (Y2 - i >= 0)
                {
                    if (Number[X2, Y2 - i] > 0)
                    {
                        Debug.Log("Region 1- Trai: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - 1) + "," + (Y2 - i - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - i - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X2, Y2 - i] < 0)
                    {
                        Number[X2, Y2 - i] = -1;
                        numtwo.Add(new Point(X2, Y2 - i));
                    }
                    else
                        Len1 = false;
                }
                else Len1 = false;
            }
            if (Xuong1 == true)
            {
                if (Y2 + i <= rowPiece + 1)
                {
                    if (Number[X2, Y2 + i] > 0)
                    {
                        Debug.Log("Region 1- Trai: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (X2 - 1) + "," + (Y2 + i - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 + i - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    else if (Matrix[X2, Y2 + i] < 0)
                    {
                        Number[X2, Y2 + i] = -1;
                        numtwo.Add(new Point(X2, Y2 + i));
                    }
                    else
                        Xuong1 = false;

                }
                else Xuong1 = false;
            }
            if (Trai1 == false && Phai1 == false && Len1 == false && Xuong1 == false)
            {
                break;
            }
        }
        // Third phase, two turns: a ray cell of each tile that shares a column or a row is a
        // candidate, and the straight stretch between them must be empty, both ends included. The
        // first candidate found in list order is returned.
        foreach (Point onenum in numone)
        {
            foreach (Point twonum in numtwo)
            {
                if (onenum.X == twonum.X)
                {
                    int min = onenum.Y < twonum.Y ? onenum.Y : twonum.Y;
                    int max = onenum.Y > twonum.Y ? onenum.Y : twonum.Y;
                    bool Chuaquagic = true;
                    for (int i = min; i <= max; i++)
                    {
                        if (Matrix[onenum.X, i] != -1)
                        {
                            Chuaquagic = false;
                            break;
                        }
                    }
                    if (Chuaquagic)
                    {
                        Debug.Log("Region 3-1: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (onenum.X - 1) + "," + (onenum.Y - 1) + "), (" + (twonum.X - 1) + "," + (twonum.Y - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(onenum.X - 1, onenum.Y - 1));
                        lstLinePoint.Add(new Point(twonum.X - 1, twonum.Y - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                }
                else if (onenum.Y == twonum.Y)
                {
                    int min = onenum.X < twonum.X ? onenum.X : twonum.X;
                    int max = onenum.X > twonum.X ? onenum.X : twonum.X;
                    bool Chuaquagic = true;
                    for (int i = min; i <= max; i++)
                    {
                        if (Matrix[i, onenum.Y] != -1)
                        {
                            Chuaquagic = false;
                            break;
                        }
                    }
                    if (Chuaquagic)
                    {
                        Debug.Log("Region 3-2: (" + (X1 - 1) + "," + (Y1 - 1) + "), (" + (onenum.X - 1) + "," + (onenum.Y - 1) + "), (" + (twonum.X - 1) + "," + (twonum.Y - 1) + "), (" + (X2 - 1) + "," + (Y2 - 1) + ")");
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(onenum.X - 1, onenum.Y - 1));
                        lstLinePoint.Add(new Point(twonum.X - 1, twonum.Y - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>Gán dữ liệu cho ma trận.</summary>
    public void HavePoint(int x1, int y1, int x2, int y2)
    {
        // Only Matrix is cleared here; Piece_Click destroys the scene objects separately. The call
        // must follow min_way, which reads these cells as occupied.
        Matrix[x1 + 1, y1 + 1] = Matrix[x2 + 1, y2 + 1] = -1;
    }
    /// <summary>Sự kiện click 1 quân cờ.</summary>
    public void Piece_Click(Piece sender)
    {
        // Selection logic: nothing selected means select; the same cell is ignored; a different
        // kind moves the selection; the same kind with a path is a match; the same kind without a
        // path clears the selection.
        if (this.lastClick == null)
        {
            lastClick = sender;
            lastClick.SetSelected(true);
        }
        else if (lastClick.X == sender.X && lastClick.Y == sender.Y)
        {
        }
        else
        {
            if (lastClick.Id != sender.Id)
            {
                lastClick.SetSelected(false);
                lastClick = sender;
                lastClick.SetSelected(true);
            }
            else if (this.min_way(lastClick.X, lastClick.Y, sender.X, sender.Y))
            {
                //Nếu nối được.
                DrawEatLine();
                currentMoney++;
                if (lbMoney != null)
				    lbMoney.text = currentMoney.ToString();
                HavePoint(lastClick.X, lastClick.Y, sender.X, sender.Y);
                // The tiles are removed after the same lineTime that the line sprites stay up.
                Destroy(lastClick.gameObject, lineTime);
                Destroy(sender.gameObject, lineTime);
                lastClick = null;
                // It runs after HavePoint so it sees the pair gone: an empty board moves to the
                // next level, and otherwise tiles are reshuffled until a pair connects.
                if (checkFinish())
                {
                    FinishGame();
                }
            }
            else
            {
                lastClick.SetSelected(false);
                lastClick = null;
            }
        }
    }
    /// <summary>
    /// Kiểm tra ăn được không.
    /// </summary>
    /// <returns></returns>
    public bool HasItemToEat()
    {
       //Lấy tất cả ds quân cờ còn.
        List<Point> lstPoint = new List<Point>();
        // Collects occupied cells in Matrix coordinates; Clear leaves the border at -1, so in a
        // dealt board only interior cells are listed.
        for (int y = 0; y < rowPiece + 2; y++)
        {
            for (int x = 0; x < colPiece + 2; x++)
            {
                if (Matrix[x, y] != -1)
                {
                    lstPoint.Add(new Point(x, y));
                }
            }
        }
        // Tries every pair of occupied cells, about n²/2 calls to min_way. Kinds are compared
        // through Matrix rather than Piece.Id.
        for (int i = 0; i < lstPoint.Count - 1; i++)
        {
            for (int j = i + 1; j < lstPoint.Count; j++)
            {
                Piece sender = PokemonPiece[lstPoint[i].X - 1, lstPoint[i].Y - 1];
                Piece click = PokemonPiece[lstPoint[j].X - 1, lstPoint[j].Y - 1];
                // Kinds are read from Matrix: while a board is dealt, the pieces have no image yet.
                if (Matrix[lstPoint[i].X, lstPoint[i].Y] == Matrix[lstPoint[j].X, lstPoint[j].Y])
                {
                    if (min_way(sender.X, sender.Y, click.X, click.Y))
                    {
                        return true;
                    }
                }
            }
        }
        // A false return has already shuffled the kinds, so callers that loop on false reshuffle
        // until a pair connects.
        SwapItem(lstPoint);
        return false;
    }
    /// <summary>
    /// Lấy tọa độ của các quân cờ.
    /// </summary>
    /// <returns></returns>
    public List<Point> LstPoint()
    {
        // The same scan as HasItemToEat, with no shuffle or other side effects.
        List<Point> lstPoint = new List<Point>();
        for (int y = 0; y < rowPiece + 2; y++)
        {
            for (int x = 0; x < colPiece + 2; x++)
            {
                if (Matrix[x, y] != -1)
                {
                    lstPoint.Add(new Point(x, y));
                }
            }
        }
        return lstPoint;
    }
    /// <summary>
    /// Ăn được không.
    /// </summary>
    /// <returns></returns>
    public bool CanEat()
    {
        // Compares Piece.Id rather than Matrix. When it returns true, lstLinePoint holds the path
        // of the pair that was found.
        List<Point> lstPoint = LstPoint();
        for (int i = 0; i < lstPoint.Count - 1; i++)
        {
            for (int j = i + 1; j < lstPoint.Count; j++)
            {
                Piece sender = PokemonPiece[lstPoint[i].X - 1, lstPoint[i].Y - 1];
                Piece click = PokemonPiece[lstPoint[j].X - 1, lstPoint[j].Y - 1];
                if (sender.Id == click.Id)
                {
                    if (min_way(sender.X, sender.Y, click.X, click.Y))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Kiểm tra xem hết quân cờ chưa.
    /// </summary>
    /// <returns></returns>
    public bool checkFinish()
    {
		bool coline = false;
        //Duyệt toàn bộ xem còn quân cờ nào không.
        for (int y = 0; y < rowPiece + 2; y++)
        {
            for (int x = 0; x < colPiece + 2; x++)
            {
                if (Matrix[x, y] != -1)
                {
					coline = true;
                    break;
                }
            }
        }

		// A board with no occupied cell is a win.
		if (!coline) {
			isWin = true;
			return true;
		}
        //Check toàn bộ xem ăn được quân nào hay không.
        while (HasItemToEat() == false)
        {
            //Nếu Bằng false thì tráo.
        }// Sau khi tráo lại check lại đến khi có thể ăn.
        // A non-empty board reaches this point only after the reshuffle loop above has found a
        // connectable pair.
        return false;
    }
    /// <summary>
    /// hoàn thành game.
    /// </summary>
    /// <returns></returns>
    public void FinishGame()
    {
        // A win advances the level and starts a new board, which InitNewGame also saves; otherwise
        // nothing happens here.
        if (isWin)
        {
            //Hoàn thành 1 level.
            level++;
            InitNewGame();
        }
        else
        {
            //Game over
        }
    }
    /// <summary>
    /// Hiển thị Dialog "Xem quảng cáo để chơi tiếp ?"
    /// </summary>
    public void TimeIsOut()
    {
        // Switching to FINISH marks the game as over before the confirm dialog is shown.
        MainGame.Instance.mainGameState = MainGameState.FINISH;
        //show quảng cáo.

        finishConfirm.SetActive(true);
        Singleton<AdsManager>.Instance.ShowBanner();
    }
    public void SaveHighScore() {
        // The save is deleted first so Continue cannot resume a finished run. The mode maps to
        // 1/2/3 as in GetData; after ContinueGame the mode has already been replaced by the saved
        // one.
        SaveData.DeleteSave();
        ScoreData data = new ScoreData();
        data.Name = lbName.text;
        data.Score = currentMoney;
        int typeHight = 1;
        if (GameMode.Mode == Mode.Easy)
        {
            typeHight = 1;
        }
        else if (GameMode.Mode == Mode.Normal)
        {
            typeHight = 2;
        }
        else
            typeHight = 3;
        SaveData.SaveHighScore(data, typeHight);
    }

    public void SwapItem(List<Point> lstPoint)
    {
        // Each listed cell swaps its kind with another randomly chosen listed cell. The Piece
        // objects stay where they are; only the kinds move. The points are in Matrix coordinates,
        // hence the -1.
        for (int i = 0; i < lstPoint.Count; i++)
        {
            int tmp = Random.Range(0, lstPoint.Count - 1);
            if (tmp != i)
            {
                Piece item1 = PokemonPiece[lstPoint[i].X - 1, lstPoint[i].Y - 1];
                Piece item2 = PokemonPiece[lstPoint[tmp].X - 1, lstPoint[tmp].Y - 1];
                Swap(item1, item2);
            }
        }
    }

    public void Swap(Piece source, Piece target)
    {
        // Matrix is refreshed from the pieces' Id after SetImage, so Matrix and Id stay in step
        // only if SetImage stores the id it is given.
        int tmpId = source.Id;
        source.SetImage(target.Id, 0);
        target.SetImage(tmpId, 0);
        Matrix[source.X + 1, source.Y + 1] = source.Id;
        Matrix[target.X + 1, target.Y + 1] = target.Id;
    }
    public UserData GetData()
    {
        // A snapshot that ContinueGame reads back; timer values are truncated to whole numbers,
        // and the mode is encoded as 1, 2 or 3.
        UserData data = new UserData();
        data.Row = rowPiece;
        data.Col = colPiece;
        data.Level = level;
        data.Coint = currentMoney;
		data.Time = (int)TimerCount.Instance.currentTime;
        data.SetPokemonPiece(PokemonPiece);
        data.SetMatrix(Matrix);
		data.SearchTime = (int)cdFind.currentTime;
        data.ResetTime = (int)cdReset.currentTime;
        if (GameMode.Mode == Mode.Easy)
        {
            data.ModeEasy = 1;
        }
        else if (GameMode.Mode == Mode.Normal)
        {
            data.ModeEasy = 2;
        }
        else
            data.ModeEasy = 3;
		return data;
    }
    /// <summary>Gợi ý 2 quân nối được với nhau.</summary>
    internal void SearchPiece()
    {
        //Lấy tất cả ds quân cờ còn.
        List<Point> lstPoint = LstPoint();
        // Finds the first connectable pair, leaving its path in lstLinePoint. If none exists, it
        // reshuffles until one does.
        for (int i = 0; i < lstPoint.Count - 1; i++)
        {
            for (int j = i + 1; j < lstPoint.Count; j++)
            {
                Piece sender = PokemonPiece[lstPoint[i].X - 1, lstPoint[i].Y - 1];
                Piece click = PokemonPiece[lstPoint[j].X - 1, lstPoint[j].Y - 1];
                if (sender.Id == click.Id)
                {
                    if (min_way(sender.X, sender.Y, click.X, click.Y))
                    {
                        return;
                    }
                }
            }
        }
        //Check toàn bộ xem ăn được quân nào hay không.
        while (HasItemToEat() == false)
        {
            //Nếu Bằng false thì tráo.
        }
    }
    private void DrawEatLine()
    {//Vẽ đường
        // One coroutine per consecutive pair of points, so a path of 2 to 4 points draws 1 to 3
        // segments.
        for (int i = 0; i < lstLinePoint.Count - 1; i++)
        {
            StartCoroutine(DrawLine(lstLinePoint[i], lstLinePoint[i + 1]));
        }
    }

    IEnumerator DrawLine(Point pointStart, Point pointFinish)
    {
        // Both ends are offset by padding on every axis. PointPosition resolves border points that
        // have no piece.
        Vector3 posStart = PointPosition(pointStart) + Vector3.one * padding;
        Vector3 posFinish = PointPosition(pointFinish) + Vector3.one * padding;

        Vector3 average = new Vector3((posStart.x + posFinish.x) / 2f, (posStart.y + posFinish.y) / 2f, 0);
        // average is in board-local space, so the sprite's localPosition is set again after
        // parenting.
        GameObject go = (GameObject)GameObject.Instantiate(prbLine, average, Quaternion.identity);
        go.transform.parent = this.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = average;
        // The sprite is stretched along its height; ends 70.2 apart give (int)70.2 + 20 = 90.
        go.GetComponent<UISprite>().height = (int)Vector3.Distance(posStart, posFinish) + ofsetLine;
        // A segment whose X changes is horizontal, so the sprite is turned 90 degrees.
        if (pointStart.X != pointFinish.X)
        {
            go.transform.localEulerAngles = new Vector3(0, 0, 90);
        }

        yield return new WaitForSeconds(lineTime);
        GameObject.Destroy(go);
    }

    private Vector3 PointPosition(Point point)
    {
        // Points inside the grid use their stored location. Border points (-1, colPiece or
        // rowPiece) take the nearest edge piece's location moved one piece plus padding outward;
        // for example (-1, 2) is PieceLocation[0, 2] shifted left by that step, and a corner such
        // as (-1, -1) is shifted on both axes.
        if (point.X > -1 && point.X < colPiece && point.Y > -1 && point.Y < rowPiece)
        {
            return PieceLocation[point.X, point.Y];
        }
        else
        {
            int x = point.X;
            int y = point.Y;
            float offsetX = 0;
            float offsetY = 0;
            if (point.X == -1)
            {
                x = 0;
                offsetX = -currentPieceSize -currentPaddingSize;
            }
            if (point.Y == -1)
            {
                y = 0;
                offsetY = -currentPieceSize - currentPaddingSize;
            }
            if (point.X == colPiece)
            {
                x = colPiece - 1;
                offsetX = currentPieceSize + currentPaddingSize;
            }
            if (point.Y == rowPiece)
            {
                y = rowPiece - 1;
                offsetY = currentPieceSize + currentPaddingSize;
            }
            return PieceLocation[x, y] + new Vector3(offsetX, offsetY);
        }
    }

    //Hàng căn chỉnh.
    public UIPanel uiPanel;
    /// <summary>
    /// rộng hiển thị Board.
    /// </summary>

    public float boardWidth;
    /// <summary>
    /// cao hiển thị Board.
    /// </summary>
    public float boardHeight;
    /// <summary>
    /// Center of the clip region, read in Start and stored to PlayerPrefs.
    /// </summary>
    public float boardX;
    public float boardY;

    //pokemon
    public GameObject piece;
    /// <summary>
    /// Indexed [column, row] in 0-based grid coordinates, one less than Matrix on each axis.
    /// </summary>
    public Piece[,] PokemonPiece; //Quan ly cac pokemon
    /// <summary>
    /// Local positions recorded as the pieces are created, used by PointPosition to place line
    /// ends.
    /// </summary>
    public Vector3[,] PieceLocation;
    /// <summary>
    /// Holds -1 for empty or a kind id otherwise, and includes the one-cell border.
    /// </summary>
    public int[,] Matrix; //Ma tran Pokemon hien tai.
    public int[,] CacularMatrix; //Luu Matran dung cho viec dem.

    /// <summary>
    /// Set in InitPokemon and ContinueGame from the fit-to-panel calculation; PointPosition uses
    /// them for border steps.
    /// </summary>
    private float currentScale;
    private float currentPieceSize;
    private float currentPaddingSize;
    /// <summary>
    /// Null when nothing is selected; reset after a match or a failed match.
    /// </summary>
    public Piece lastClick;
    /// <summary>
    /// Set by checkFinish on an empty board and cleared whenever a board is built or loaded.
    /// </summary>
    public bool isWin; //Hoàn thành bàn cờ.
    /// <summary>
    /// Prefab for path segments; DrawLine expects a UISprite on it.
    /// </summary>
    public GameObject prbLine;
}
