using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GameClassical : MonoBehaviour
{
    public static GameClassical Instance;
    
    public UIPanel panelScale;
    public UILabel lbMoney;
    public UILabel lbLevel;
    public int level = 1;
    public int currentMoney;
    public int scoreAdd = 20;

    public int maxRowPiece = 8;//so cot quy dinh 
    public int maxColPiece = 16;//so dong quy dinh
    public int maxPokemonNum = 35;//so Pokemon mac dinh
    public int pieceWidth = 46;//chieu rong mac dinh
    public int pieceHeight = 56;//chieu cao mac dinh
    public float padding = -4;

    public Piece[,] PokemonPiece;
    public Vector3[,] PieceLocation;
    public int[,] Matrix;
    public int[,] CacularMatrix;
    public List<int> LimitPokemon = new List<int>();
    public List<int> AutoRand = new List<int>();

    public Piece lastClick;//luu gia tri piece truoc khi chon piece hien tai
    public bool isWin = false;
    public int scaleHeight;

    private int rowPiece = 8;//mac dinh so cot
    private int colPiece = 16;//mac dinh so dong
    private int pokemonNum = 35;//mac dinh so pokemon
    private float startPositionX;//toa do x bat dau
    private float startPositionY;//toa do y bat dau
    private List<Point> lstLinePoint = new List<Point>();//list point luu tinh toan duong di
    public float lineTime = .5f;//thoi gian hien thi duong di giua 2 con pokemon
    public int ofsetLine = 10;//khoảng cách cộng thêm vào line
    public int ofsetBack = 10;// khoảng cách subtract vào line
    

    public bool CanClick = true;

    public UILabel txtSearchCount;
    public UILabel txtResetCount;

    public int currentSearch = 3;
    public int currentReset = 1;

    public int maxSearch = 3;
    public int maxReset = 1;

    

    List<Point> numone = new List<Point>();
    List<Point> numtwo = new List<Point>();

    public Piece tweenA;
    public Piece tweenB;

    public UILabel lbName;

    private void Awake()
    {
        Instance = this;
        currentSearch = maxSearch;
        currentReset = maxReset;
        if(PlayerPrefs.HasKey("CurrentLevel"))
        {
            level = PlayerPrefs.GetInt("CurrentLevel");
        }
    }
    void Start()
    {
        // Piece height follows the panel height divided by maxRowPiece, so the rows fill the
        // panel. This overrides the inspector's pieceHeight.
        scaleHeight = (int)panelScale.height / maxRowPiece;
        pieceHeight = scaleHeight;
        if (GameMode.Mode == Mode.Continue)
        {
            ContinueGame();
        }   
        else
        {
            InitNewGame();
        }    
            
    }

    public void ContinueGame()
    {
        UserData userData = SaveData.Load();
        // Any resumed game is switched to Hard mode, which then decides the high-score and save
        // mode below.
        GameMode.Mode = Mode.Hard;

        foreach(Transform t in transform)
        {
            Destroy(t.gameObject);
        }

        //tinh diem
        currentMoney = userData.Coint;
        txtSearchCount.text = userData.SearchTime.ToString();
        currentSearch = userData.SearchTime;

        txtResetCount.text = userData.ResetTime.ToString();
        currentReset = userData.ResetTime;
        //chuyen level
        level = userData.Level;
        if (lbLevel != null)
            lbLevel.text = "Level: " + level.ToString();
        //hien thi diem
        if (lbMoney != null)
            lbMoney.text = currentMoney.ToString();

        //reset thoi gian
        isWin = false;
        TimerCount.Instance.SetTime(userData.Time);
        MainGame.Instance.mainGameState = MainGameState.PLAYING;
        rowPiece = userData.Row;
        colPiece = userData.Col;
        // An odd cell count cannot be split into pairs, so one column is dropped to make it even.
        if((rowPiece * colPiece) % 2 == 1)
        {
            colPiece = colPiece - 1;
        }
        // This is the offset that centers the grid on the panel. With the defaults, width 46, 16
        // columns and padding -4: (736 - 60 - 46) / 2 = 315.
        startPositionX = (pieceWidth * colPiece + padding * (colPiece - 1) - pieceWidth) / 2;
        startPositionY = (pieceHeight * rowPiece + padding * (rowPiece - 1) - pieceHeight) / 2;

        pokemonNum = (colPiece * rowPiece) / 3;
        if (pokemonNum > maxPokemonNum)
            pokemonNum = maxPokemonNum;
        
        Matrix = userData.GetMatrix();
        //init lai Piece
        PokemonPiece = new Piece[colPiece, rowPiece];
        //Luu lai local gốc cua Piece lúc đầu
        PieceLocation = new Vector3[colPiece, rowPiece];
        // The saved pieces are a flat array laid out row-major, so column j of row i is at j + i *
        // colPiece.
        for (int i = 0; i < rowPiece; i++)//han che quay ve
        {
            for (int j = colPiece - 1; j >= 0; j--)
            {
                //tao moi EachCube
                Piece item = ObjectPoolManager.Instance.PrfPiece.Spawn();
                //stop tween animation
                item.DOKill(false);
                //thay doi parent
                item.transform.parent = this.transform;
                item.transform.localScale = Vector3.one;
                //lay component Each cube
                Piece pokePiece = item.GetComponent<Piece>();
                pokePiece.X = userData.PokePiece[j + i * colPiece].X;
                pokePiece.Y = userData.PokePiece[j + i * colPiece].Y;
                pokePiece.Id = userData.PokePiece[j + i * colPiece].Id;
                pokePiece.ResetPosition(startPositionX, startPositionY, pieceWidth, pieceHeight, padding);
                
                PokemonPiece[j, i] = pokePiece;
                PieceLocation[j, i] = PokemonPiece[j, i].transform.localPosition;
            }
        }
        for (int i = 0; i < colPiece; i++)
        {
            for (int j = 0; j < rowPiece; j++)
            {
                // Cells already cleared in the save are -1 in Matrix. Their pieces go back to the
                // pool, as eaten pieces do.
                if (Matrix[i + 1, j + 1] != -1)
                {
                    PokemonPiece[i, j].SetImage(Matrix[i + 1, j + 1], scaleHeight);
                }
                else
                    PokemonPiece[i, j].Destroy();
            }
        }
    }

    /// <summary>
    /// Khoi tao moi game pikachu        
    /// </summary>
    public void InitNewGame(bool keepScore = false)
    {
        if(transform.childCount > 0)
        {
            // Pieces left from the previous board go back to the pool before the new board is
            // spawned.
            ObjectPool.RecycleAll();
        }
        lastClick = null;

        if(!keepScore)
        {
            currentMoney = 0;
        }
        // Only level 1 resets the hint and reshuffle counters. Later levels keep the bonuses added
        // in FinishGame.
        if(level == 1)
        {
            currentSearch = maxSearch;
            currentReset = maxReset;
        }
        txtSearchCount.text = currentSearch.ToString();
        txtResetCount.text = currentReset.ToString();
        if (lbLevel != null)
            lbLevel.text = "Level: " + level.ToString();
        if (lbMoney != null)
            lbMoney.text = currentMoney.ToString();
        isWin = false;
        
        TimerCount.Instance.ResetTime(level);
        MainGame.Instance.mainGameState = MainGameState.PLAYING;


        colPiece = maxColPiece;
        rowPiece = maxRowPiece;
        pokemonNum = maxPokemonNum;


        // The matrix is two larger in each dimension to hold the empty border ring.
        Matrix = new int[colPiece + 2, rowPiece + 2];
        CacularMatrix = new int[colPiece + 2, rowPiece + 2];

        //init lai Piece
        PokemonPiece = new Piece[colPiece, rowPiece];
        //Luu lai local goc cua Piece luc dau
        PieceLocation = new Vector3[colPiece, rowPiece];
        InitPokemon();
        if (checkFinish())
            FinishGame();

        //Tao Autosave
        UserData data = GetData();
        SaveData.Save(data);
    }



    private void InitPokemon()
    {
        startPositionX = (pieceWidth * colPiece + padding * (colPiece - 1) - pieceWidth) / 2;
        startPositionY = (pieceHeight * rowPiece + padding * (rowPiece - 1) - pieceHeight) / 2;
        for (int i = rowPiece - 1; i >= 0; i--)
        {
            for (int j = 0; j < colPiece; j++)
            {
                //tao moi Piece
                Piece ePiece = ObjectPoolManager.Instance.PrfPiece.Spawn();
                //stop tween animation
                ePiece.DOKill(false);
                //thay doi parent
                ePiece.transform.parent = this.transform;
                ePiece.name = j + "," + i;
                ePiece.transform.localScale = Vector3.one;
                // lay Component Each cube
                Piece pokePiece = ePiece.GetComponent<Piece>();

                pokePiece.X = j;
                pokePiece.Y = i;
                pokePiece.ResetPosition(startPositionX, startPositionY, pieceWidth, pieceHeight, padding);

                PokemonPiece[j, i] = pokePiece;
                PieceLocation[j, i] = PokemonPiece[j, i].transform.localPosition;
            }
        }
        // Boards are regenerated until at least one pair is matchable. HasItemToEat also shuffles
        // the ids when it fails, but NewGame rebuilds the matrix anyway.
        do
        {
            NewGame();
        } while (HasItemToEat() == false);
        for (int i = 0; i < colPiece; i++)
        {
            for (int j = 0; j < rowPiece; j++)
            {
                PokemonPiece[i, j].SetImage(Matrix[i + 1, j + 1], scaleHeight);
            }
        }
    }

    /// <summary>
    /// Xoa ma tran ve null
    /// </summary>
    private void Clear()
    {
        AutoRand.Clear();
        LimitPokemon.Clear();

        //add DS cac so
        for (int i = 0; i < rowPiece; i++)
            for (int j = 0; j < colPiece; j++)
                AutoRand.Add(i * colPiece + j);

        // xoa ma tran
        for (int i = 0; i < rowPiece + 2; i++)
            for (int j = 0; j < colPiece + 2; j++)
                Matrix[j, i] = -1;
        //tao DS pokemon
        for (int i = 0; i < pokemonNum * 4; i++)
            LimitPokemon.Add(i / 4);

    }


    /// <summary>
    /// Tao ma tran moi
    /// </summary>
    public void NewGame()
    {
        Clear();
        // set ngau nhien pokemon
        int rand, num;

        // Every kind from 0 to pokemonNum - 1 is placed twice first, so each kind appears at least
        // once as a pair. The remaining cells are filled in pairs from LimitPokemon.
        for (int i = 0; i < pokemonNum; i++)
        {
            // Unity's integer Random.Range excludes its upper bound, so with Count - 1 as the
            // upper bound the last remaining cell is never drawn while more than one cell remains.
            // With one cell left, Range(0, 0) returns 0.
            num = Random.Range(0, AutoRand.Count - 1);

            // Flat index k maps to the bordered matrix as column k % colPiece + 1, row k /
            // colPiece + 1. With colPiece = 16, k = 35 gives Matrix[4, 3].
            Matrix[AutoRand[num] % colPiece + 1, AutoRand[num] / colPiece + 1] = i;
            AutoRand.RemoveAt(num);
            num = Random.Range(0, AutoRand.Count - 1);
            Matrix[AutoRand[num] % colPiece + 1, AutoRand[num] / colPiece + 1] = i;
            AutoRand.RemoveAt(num);
        }

        // Each draw writes one kind into two cells, so every kind ends up on the board an even
        // number of times. This relies on rowPiece * colPiece being even; with 8 x 16 = 128 cells,
        // 35 forced pairs use 70, and 29 more pairs fill the remaining 58.
        while (AutoRand.Count > 0 && LimitPokemon.Count > 0)
        {
            rand = Random.Range(0, LimitPokemon.Count - 1);

            num = Random.Range(0, AutoRand.Count - 1);
            Matrix[AutoRand[num] % colPiece + 1, AutoRand[num] / colPiece + 1] = LimitPokemon[rand];
            AutoRand.RemoveAt(num);
            num = Random.Range(0, AutoRand.Count - 1);
            Matrix[AutoRand[num] % colPiece + 1, AutoRand[num] / colPiece + 1] = LimitPokemon[rand];
            AutoRand.RemoveAt(num);

            LimitPokemon.RemoveAt(rand);
        }
    }
    /// <summary>
    /// Hàm cho phép ăn nhau nếu 2 vị trí đánh dấu có vị trí trùng nhau theo hàng hoặc theo cột
    /// </summary>
    /// <param name="X1">Vị trí X1 trên ma trận</param>
    /// <param name="Y1">Vị trí Y1 trên ma trận</param>
    /// <param name="X2">Vị trí X2 trên ma trận</param>
    /// <param name="Y2">Vị trí Y2 trên ma trận</param>
    /// <returns>True là Có thể ăn nhau</returns>
    public bool min_way(int X1, int Y1, int X2, int Y2)
    {
        // Tăng các giá trị trên Matrix lên 1 vì Chúng ta đang xây dựng các Matrix có nhiều Các viền bao xung quanh,
        // 1 là giá trị đầu tiên sau các giá trị viền
        X1++;
        Y1++;
        X2++;
        Y2++;

        // Hủy các đường vẽ trước đó
        lstLinePoint.Clear();
        numone.Clear();
        numtwo.Clear();

        // Xây dựng các Matrix đánh dấu để lần lượt di chuyển qua từng trường hợp và ghi lại
        int[,] cacularMatrix = new int[colPiece + 2, rowPiece + 2];
        // Duyệt Matrix
        for (int r = 0; r < rowPiece + 2; r++)
        {
            for (int c = 0; c < colPiece + 2; c++)
            {
                // Đánh giá từ vị trí X1
                cacularMatrix[c, r] = 0;

            }
        }


        // Tạo các điều kiện Xét Từng hướng có ăn nhau được hay không
        bool up = true;
        bool down = true;
        bool left = true;
        bool right = true;
        // The first pass walks straight out from (X1, Y1) in four directions until it hits a tile
        // or the edge of the matrix. Every empty cell reached is marked with its distance in
        // cacularMatrix and stored in numone. A direct hit on (X2, Y2) is a path with no turn.
        for (int i = 1; i < colPiece + 1; i++)
        {
            // Xét X1 theo hướng âm Tiếp tục lùi lại 1 vị trí i là một bước tính Vị trí cách X1 là (i-1)
            if (left)// left có nghĩa là theo hướng này có thể ăn nhau nên sẽ tiến tiếp
            {
                // Đây là điều kiện ngăn ko cho di chuyển sâu hơn Matrix Quy định bằng X1 > 0
                if (X1 - i >= 0)
                {
                    // Kiểm tra X2, Y2 có trùng với X1, Y1 - i thì return true
                    if ((X1 - i == X2) && (Y1 == Y2))
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    // Nếu Matrix thuộc hướng Left Chưa Mang gía trị nghĩa là nằm trên đường di chuyển thì gán giá trị
                    // bằng i cho Matrix hướng Left. Nếu Matrix thuộc hướng left có giá trị là i nghĩa là vị trí này đã 
                    // có giá trị cần bỏ qua Xét Matrix hướng khác
                    if (Matrix[X1 - i, Y1] < 0)
                    {
                        cacularMatrix[X1 - i, Y1] = i;
                        numone.Add(new Point(X1 - i, Y1));
                    }
                    else// Nghĩa là vị trí này đã có giá trị được gán không cần thiết set left, ngừng set left
                    {
                        left = false;
                    }
                }
                else// Điều kiện này đảm bảo ko di chuyển tới vị trí âm, chặn việc Tràn Matrix Khi vị trí biến âm 
                {
                    left = false;
                }
            }
            // Tương tự như trên nhưng hướng tiến tới thuộc right
            if (right)
            {
                if (X1 + i <= colPiece + 1)
                {
                    if ((X1 + i == X2) && (Y1 == Y2))
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X1 + i, Y1] < 0)
                    {
                        cacularMatrix[X1 + i, Y1] = i;
                        numone.Add(new Point(X1 + i, Y1));
                    }
                    else
                    {
                        right = false;
                    }
                }
                else
                {
                    right = false;
                }
            }
            // Tương tự như trên nhưng hướng tiến tới thuộc up
            if (up)
            {
                if (Y1 - i >= 0)
                {
                    if ((X1 == X2) && (Y1 - i == Y2))
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X1, Y1 - i] < 0)
                    {
                        cacularMatrix[X1, Y1 - i] = i;
                        numone.Add(new Point(X1, Y1 - i));
                    }
                    else
                    {
                        up = false;
                    }
                }
                else
                {
                    up = false;
                }
            }
            // Tương tự như trên nhưng hướng tiến tới thuộc Down
            if (down)
            {
                if (Y1 + i <= rowPiece + 1)
                {
                    if ((X1 == X2) && (Y1 + i == Y2))
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X1, Y1 + i] < 0)
                    {
                        cacularMatrix[X1, Y1 + i] = i;
                        numone.Add(new Point(X1, Y1 + i));
                    }
                    else
                    {
                        down = false;
                    }
                }
                else
                {
                    down = false;
                }

            }
            // Đoạn này tương tự nếu Hướng Left, right, up, Down đều được xét qua đánh dấu
            // Ngưng vòng lặp For duyệt giá trị
            if (!left && !right && !up && !down)
                break;
        }
        // Bắt đầu di chuyển từ vị trí X2 nghĩa là Tính lại hướng di chuyển nếu chỗ vị trí X2 có thể
        // Từ đó bắt đầu tìm kiếm điểm giao giữa X2 và X1 chiếu các hướng thì sẽ thấy điểm đó cần đánh giá
        bool up2 = true;
        bool down2 = true;
        bool left2 = true;
        bool right2 = true;

        // The second pass walks out from (X2, Y2) the same way. Reaching a cell marked by the
        // first pass (value > 0) is a path with one turn. Empty cells it reaches are marked -1 and
        // stored in numtwo.
        for (int i = 1; i < colPiece + 1; i++)
        {
            // Giống trên nhưng bắt đầu từ X2
            if (left2)
            {
                if (X2 - i >= 0)
                {
                    if (cacularMatrix[X2 - i, Y2] > 0) // Nếu giá trị của Matrix[X2-i, Y2] là một số lớn hơn 0 nghĩa là nó đã đi qua nó, tính
                    {  // là nó đi qua rồi
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - i - 1, Y2 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X2 - i, Y2] < 0)
                    {
                        cacularMatrix[X2 - i, Y2] = -1;
                        numtwo.Add(new Point(X2 - i, Y2));
                    }
                    else
                    {
                        left2 = false;
                    }
                }
                else
                {
                    left2 = false;
                }
            }
            // Toàn bộ tương tự trên nhưng theo hướng khác
            if (right2)
            {
                if (X2 + i <= colPiece + 1)
                {
                    if (cacularMatrix[X2 + i, Y2] > 0)
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 + i - 1, Y2 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X2 + i, Y2] < 0)
                    {
                        cacularMatrix[X2 + i, Y2] = -1;
                        numtwo.Add(new Point(X2 + i, Y2));
                    }
                    else
                    {
                        right2 = false;
                    }
                }
                else
                {
                    right2 = false;
                }
            }
            if (up2)
            {
                if (Y2 - i >= 0)
                {
                    if (cacularMatrix[X2, Y2 - i] > 0)
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - i - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X2, Y2 - i] < 0)
                    {
                        cacularMatrix[X2, Y2 - i] = -1;
                        numtwo.Add(new Point(X2, Y2 - i));
                    }
                    else
                    {
                        up2 = false;
                    }
                }
                else
                {
                    up2 = false;
                }
            }
            if (down2)
            {
                if (Y2 + i <= rowPiece + 1)
                {
                    if (cacularMatrix[X2, Y2 + i] > 0)
                    {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 + i - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                    if (Matrix[X2, Y2 + i] < 0)
                    {
                        cacularMatrix[X2, Y2 + i] = -1;
                        numtwo.Add(new Point(X2, Y2 + i));
                    }
                    else
                    {
                        down2 = false;
                    }
                }
                else
                {
                    down2 = false;
                }
            }
            if (!left2 && !right2 && !up2 && !down2)
                break;
        }
        // Vòng Lặp để xét 2 đường thắng (Vector) có giao nhau tại vị trí trên ma trận hay không.
        foreach(var X0 in numone) {
            // Kiểm tra từng giá trị thuộc vị trí X1
            foreach (var X3 in numtwo) {
                // Nếu ở ví trí trùng nhau trên cột.
                if (X0.X == X3.X) {
                    // Tạo các biến chứa giá trị tọa độ
                    int y1 = X0.Y < X3.Y ? X0.Y : X3.Y;
                    int y3 = X0.Y > X3.Y ? X0.Y : X3.Y;
                    var cross = true;
                    // Duyệt điểm vị trí Y
                    for (int j = y1; j <= y3; j++) {
                        // Có Giá trị trong mảng thì không giao nhau
                        if (Matrix[X0.X, j] != -1) {
                            cross = false;
                            break;
                        }
                    }
                    if (cross) {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X0.X - 1, X0.Y - 1));
                        lstLinePoint.Add(new Point(X3.X - 1, X3.Y - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                }
                // Nếu ở ví trí trùng nhau trên hàng.
                else if(X0.Y == X3.Y) {
                    // Tạo các biến chứa giá trị tọa độ
                    int x0 = X0.X < X3.X ? X0.X : X3.X;
                    int x3 = X0.X > X3.X ? X0.X : X3.X;
                    var cross = true;
                    for (int i = x0; i <= x3; i++) {
                        if (Matrix[i, X0.Y] != -1) {
                            cross = false;
                            break;
                        }
                    }
                    if (cross) {
                        lstLinePoint.Add(new Point(X1 - 1, Y1 - 1));
                        lstLinePoint.Add(new Point(X0.X - 1, X0.Y - 1));
                        lstLinePoint.Add(new Point(X3.X - 1, X3.Y - 1));
                        lstLinePoint.Add(new Point(X2 - 1, Y2 - 1));
                        return true;
                    }
                }
            }
        }
        return false;
    }


    /// <summary>
    /// danh dau trong ma tran da tim duoc hai quan pokemon giong nhau
    /// </summary>
    /// <param name="x1">vi tri x cua quan thu nhat</param>
    /// <param name="y1">vi tri y cua quan thu nhat</param>
    /// <param name="x2">vi tri x cua quan thu hai</param>
    /// <param name="y2">vi tri y cua quan thu hai</param>
    public void HavePoint(int x1, int y1, int x2, int y2)
    {
        // danh dau tai vi tri do = -1 (de sau nay khong bi xuat hien quan pokemon o vi tri nay nua
        Matrix[x2 + 1, y2 + 1] = Matrix[x1 + 1, y1 + 1] = -1;
    }

    /// <summary>
    /// Xử lý khi click vào Quân Pokemon.
    /// </summary>
    /// <param name="sender">đối tượng cần đánh giá</param>
    public void Piece_Click(Piece sender)
    {
        // Nếu trước đó chưa click quân nào thì lastClick là quân vừa mới click
        if (lastClick == null)
        {
            // Phát âm thanh chọn quân
            DarkTonic.MasterAudio.MasterAudio.PlaySound("select");

            // gán lastClick là quân vừa mới click
            lastClick = sender;
            // hiệu ứng highlight vừa mới click
            lastClick.SetSelected(true);

        }
        else
        {
            // Nếu click liên tục vào 1 quân thì ko làm j cả
            if ((lastClick.X == sender.X) && (lastClick.Y == sender.Y))
                return;
            // Nếu lastClick khác sender
            // Nếu id của quân trước và id của quân mới click không giống nhau
            if (lastClick.Id != sender.Id)
            {
                // Phát âm thanh chọn quân
                DarkTonic.MasterAudio.MasterAudio.PlaySound("select");
                // Tắt animation
                lastClick.SetSelected(false);
                // Gán đối tượng click vào lastclick
                lastClick = sender;
                // bật animation
                lastClick.SetSelected(true);
            }
            else// Nếu giống nhau
            {
                // Kiểm tra nếu ok thì 2 quân bi ăn luôn
                if (min_way(lastClick.X, lastClick.Y, sender.X, sender.Y))
                {
                    // Mở âm thanh ăn nhau
                    DarkTonic.MasterAudio.MasterAudio.PlaySound("match");
                    //  biến thể hiện trạng thái cho quân click vào.
                    CanClick = false;
                    // Gọi Lời gọi hàm có thời gian chờ là ăn
                    StartCoroutine(EatEffect(sender));
                }
                else
                {
                    DarkTonic.MasterAudio.MasterAudio.PlaySound("select");
                    lastClick.SetSelected(false);
                    lastClick = null;
                }
            }

        }
    }


    /// <summary>
    /// Hiệu ứng khi ăn nhau
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    IEnumerator EatEffect(Piece sender)
    {
        // vẽ màn hình khi ăn nhau
        DrawEatLine();
        // The scale tweens and the line drawing run while this waits lineTime. The matrix is only
        // cleared after the wait, so the board keeps both tiles until then.
        lastClick.transform.DOScale(Vector3.zero, lineTime);
        // Thu nhỏ kích thước cube 
        sender.transform.DOScale(Vector3.zero, lineTime);
        yield return new WaitForSeconds(lineTime);

        // update điểm
        currentMoney += scoreAdd;
        if (lbMoney != null)
            lbMoney.text = currentMoney.ToString();

        // Xóa 2 quân bị ăn trong Matrix
        HavePoint(lastClick.X, lastClick.Y, sender.X, sender.Y);

        MoveAfterEated(lastClick, sender);

        // vô hiệu 2 cube bị ăn
        lastClick.RecyclePiece(lineTime);
        sender.RecyclePiece(lineTime);

        // lay lai gia tri quan bi an
        lastClick = null;
        // update lai trang thai quan bi an

        if (tweenA != null)
        {
            tweenA.DisableAnimation();
            tweenA = null;
        }
        if (tweenB != null)
        {
            tweenB.DisableAnimation();
            tweenB = null;
        }

        CanClick = true;

        //Check hoàn thành
        if (checkFinish())
        {
            FinishGame();
        }
    }

    /// <summary>
    /// DS nước đi sau khi ăn nhau
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    void MoveAfterEated(Piece lastClick, Piece sender)
    {
        // nếu rand so > 0 nghĩa là hệ 1, hệ 2, hệ 3, hệ 4 ~~(9)
        int mask = level % 9;
        switch (mask)
        {
            case 1:
                break;
            case 2:
                MoveToUp(lastClick, sender);
                break;
            case 3:
                MoveToDown(lastClick, sender);
                break;
            case 4:
                MoveToLeft(lastClick, sender);
                break;
            case 5:
                MoveToRight(lastClick, sender);
                break;
            case 6:
                MoveToUDCenter(lastClick, sender);
                break;
            case 7:
                MoveToLRCenter(lastClick, sender);
                break;
            case 8:
                MoveToUDOut(lastClick, sender);
                break;
            case 0:
                MoveToLROut(lastClick, sender);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hoán đổi vị trí trên Map
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    private void SwitchPosition(Piece source, Piece target)
    {
        // đổi vị trí để hiển thị
        Vector3 pos = source.transform.localPosition;
        source.transform.localPosition = target.transform.localPosition;
        target.transform.localPosition = pos;
        // The coordinates are read before swapping, because the array slots and the X/Y fields are
        // rewritten below and each piece takes the slot it moved into.
        int X = source.X;
        int Y = source.Y;
        int XPiece = target.X;
        int YPiece = target.Y;
        // đổi vị trí trong ma trận
        Piece p = PokemonPiece[X, Y];
        PokemonPiece[X, Y] = target;
        PokemonPiece[XPiece, YPiece] = p;

        PokemonPiece[X, Y].X = X;
        PokemonPiece[X, Y].Y = Y;
        PokemonPiece[X, Y].name = X + "," + Y;

        PokemonPiece[XPiece, YPiece].X = XPiece;
        PokemonPiece[XPiece, YPiece].Y = YPiece;
        PokemonPiece[XPiece, YPiece].name = XPiece + "," + YPiece;
        // update lại vị trí trên bảng
        PokemonPiece[X, Y].ResetPosition();
        PokemonPiece[XPiece, YPiece].ResetPosition();
    }

    /// <summary>
    /// Chuyển cube xung quanh vị trí bị xóa (hướng đi xuống)
    /// </summary>
    /// <param name="target"></param>
    private void MoveDown(Piece target, bool isToCenter = false, bool isToOut = false)
    {
        int start = 0;
        int end = rowPiece - 1;
        if (isToCenter)
        {
            // For the center variant only the lower half of the rows shifts down, toward the
            // middle. The out variant uses only the upper half.
            start = rowPiece / 2;
            end = rowPiece - 1;
        }
        else if (isToOut)
        {
            start = 0;
            end = rowPiece / 2 - 1;
        }
        for (int i = start; i <= end; i++)
        {
            // This moves a tile one step into an empty cell at row i - 1. Row 0 is skipped because
            // i - 1 would fall into the border. Each pass of the loop moves a tile at most one
            // cell, so a gap is closed by one step per pass.
            if ((Matrix[target.X + 1, i + 1] == -1) || (Matrix[target.X + 1, i] != -1) || i == 0)
                continue;
            Matrix[target.X + 1, i] = Matrix[target.X + 1, i + 1];
            Matrix[target.X + 1, i + 1] = -1;
            SwitchPosition(PokemonPiece[target.X, i], PokemonPiece[target.X, i - 1]);
        }
    }

    /// <summary>
    /// Chuyển cube xung quanh vị trí bị xóa (hướng đi lên)
    /// </summary>
    /// <param name="target"></param>
    private void MoveUp(Piece target, bool isToCenter = false, bool isToOut = false)
    {
        int start = rowPiece - 1;
        int end = 0;
        if (isToCenter)
        {
            // For the center variant the loop covers rows 0 .. rowPiece / 2 - 1. With 8 rows that
            // is rows 3 down to 0.
            start = rowPiece / 2 - 1;
            end = 0;
        }
        else if (isToOut)
        {
            start = rowPiece - 1;
            end = rowPiece / 2;
        }
        for (int i = start; i >= end; i--)
        {
            // This mirrors MoveDown. The cell at i + 1 moves to i + 2, and the last row is skipped
            // so the tile never enters the bottom border.
            if ((Matrix[target.X + 1, i + 1] == -1) || (Matrix[target.X + 1, i + 2] != -1) || i == rowPiece - 1)
                continue;
            Matrix[target.X + 1, i + 2] = Matrix[target.X + 1, i + 1];
            Matrix[target.X + 1, i + 1] = -1;
            SwitchPosition(PokemonPiece[target.X, i], PokemonPiece[target.X, i + 1]);
        }
    }

    /// <summary>
    /// Chuyển cube xung quanh vị trí bị xóa (hướng sang trái)
    /// </summary>
    /// <param name="target"></param>
    private void MoveLeft(Piece target, bool isToCenter = false, bool isToOut = false)
    {
        int start = 0;
        int end = colPiece - 1;
        if (isToCenter)
        {
            start = colPiece / 2;
            end = colPiece - 1;
        }
        else if (isToOut)
        {
            start = 0;
            end = colPiece / 2 - 1;
        }
        for (int i = start; i <= end; i++)
        {
            // This is the column form of MoveDown. Column 0 is skipped so no tile is moved into
            // the left border.
            if ((Matrix[i + 1, target.Y + 1] == -1) || (Matrix[i, target.Y + 1] != -1) || i == 0)
                continue;
            Matrix[i, target.Y + 1] = Matrix[i + 1, target.Y + 1];
            Matrix[i + 1, target.Y + 1] = -1;
            SwitchPosition(PokemonPiece[i, target.Y], PokemonPiece[i - 1, target.Y]);
        }
    }

    /// <summary>
    /// Chuyển cube xung quanh vị trí bị xóa (hướng sang phải)
    /// </summary>
    /// <param name="target"></param>
    private void MoveRight(Piece target, bool isToCenter = false, bool isToOut = false)
    {
        int start = colPiece - 1;
        int end = 0;
        if (isToCenter)
        {
            start = colPiece / 2 - 1;
            end = 0;
        }
        else if (isToOut)
        {
            start = colPiece - 1;
            end = colPiece / 2;
        }
        for (int i = start; i >= end; i--)
        {
            // This is the column form of MoveUp. The last column is skipped so no tile enters the
            // right border.
            if ((Matrix[i + 1, target.Y + 1] == -1) || (Matrix[i + 2, target.Y + 1] != -1) || i == colPiece - 1)
                continue;
            Matrix[i + 2, target.Y + 1] = Matrix[i + 1, target.Y + 1];
            Matrix[i + 1, target.Y + 1] = -1;
            SwitchPosition(PokemonPiece[i, target.Y], PokemonPiece[i + 1, target.Y]);
        }
    }



    /// <summary>
    /// HE1: Streamline(len troi tren)
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToUp(Piece lastClick, Piece sender)
    {

        MoveUp(lastClick);
        MoveUp(sender);
    }

    /// <summary>
    /// HE2: Change
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToDown(Piece lastClick, Piece sender)
    {
        MoveDown(lastClick);
        MoveDown(sender);
    }

    /// <summary>
    /// HE3: TIME (ROUTE)
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToLeft(Piece lastClick, Piece sender)
    {
        MoveLeft(lastClick);
        MoveLeft(sender);
    }

    /// <summary>
    /// HE4: Mono
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToRight(Piece lastClick, Piece sender)
    {
        MoveRight(lastClick);
        MoveRight(sender);
    }

    /// <summary>
    /// HE5: ngay ban
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToUDCenter(Piece lastClick, Piece sender)
    {
        // A tile in the lower half moves down toward the middle and a tile in the upper half moves
        // up. rowPiece / 2 is the boundary, 4 on an 8-row board.
        if (lastClick.Y >= rowPiece / 2)
            MoveDown(lastClick, true);
        else
            MoveUp(lastClick, true);

        if (sender.Y >= rowPiece / 2)
            MoveDown(sender, true);
        else
            MoveUp(sender, true);
    }
    /// <summary>
    /// HE6: ngay xanh
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToUDOut(Piece lastClick, Piece sender)
    {
        // Out is the reverse of center: the half above the middle moves away from it.
        if (lastClick.Y >= rowPiece / 2)
            MoveUp(lastClick, false, true);
        else
            MoveDown(lastClick, false, true);

        if (sender.Y >= rowPiece / 2)
            MoveUp(sender, false, true);
        else
            MoveDown(sender, false, true);
    }

    /// <summary>
    /// HE7: khu doi
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToLRCenter(Piece lastClick, Piece sender)
    {
        if (lastClick.X >= colPiece / 2)
            MoveLeft(lastClick, true);
        else
            MoveRight(lastClick, true);

        if (sender.X >= colPiece / 2)
            MoveLeft(sender, true);
        else
            MoveRight(sender, true);
    }

    /// <summary>
    /// HE8: hoang tung
    /// </summary>
    /// <param name="lastClick"></param>
    /// <param name="sender"></param>
    private void MoveToLROut(Piece lastClick, Piece sender)
    {
        if (lastClick.X >= colPiece / 2)
            MoveRight(lastClick, false, true);
        else
            MoveLeft(lastClick, false, true);

        if (sender.X >= colPiece / 2)
            MoveRight(sender, false, true);
        else
            MoveLeft(sender, false, true);
    }


    //ham kiem tra co san vat moi hay khong
    public bool HasItemToEat()
    {
        // lấy list pokemon còn xót lại
        List<Point> lst = new List<Point>();
        // Matrix is indexed [column, row], so j runs over columns in the inner loop. The positions
        // collected are bordered coordinates and need -1 before they can index PokemonPiece.
        for (int i = 0; i < rowPiece + 2; i++)
            for (int j = 0; j < colPiece + 2; j++)
                if (Matrix[j, i] != -1)
                    lst.Add(new Point(j, i));

        // so sanh lan luan de biet xem co pokemon nao bi an hay khong
        for (int i = 0; i < lst.Count - 1; i++)
        {
            for (int j = i + 1; j < lst.Count; j++)
            {
                // lay gia tri quan
                Piece start = PokemonPiece[lst[i].X - 1, lst[i].Y - 1];
                Piece end = PokemonPiece[lst[j].X - 1, lst[j].Y - 1];
                // Kinds are read from Matrix: while a board is dealt, the pieces still carry
                // the ids of an earlier board, or none.
                if (Matrix[lst[i].X, lst[i].Y] == Matrix[lst[j].X, lst[j].Y]) if (min_way(start.X, start.Y, end.X, end.Y))
                        return true;
            }
        }
        // When no pair can be matched, the remaining ids are shuffled in place and false is
        // returned. Callers loop until this returns true, so every call that finds a dead board
        // reshuffles it.
        SwapItem(lst);
        return false;
    }

    public List<Point> LstPoint()
    {
        List<Point> lst = new List<Point>();
        for (int i = 0; i < rowPiece + 2; i++)
            for (int j = 0; j < colPiece + 2; j++)
                if (Matrix[j, i] != -1)
                    lst.Add(new Point(j, i));
        return lst;
    }

    public bool CanEat()
    {
        // lấy list pokemon còn xót lại
        List<Point> lst = LstPoint();
        // so sanh lan luan de biet xem co pokemon nao bi an hay khong
        for (int i = 0; i < lst.Count - 1; i++)
        {
            for (int j = i + 1; j < lst.Count; j++)
            {
                // lay gia tri quan
                Piece start = PokemonPiece[lst[i].X - 1, lst[i].Y - 1];
                Piece end = PokemonPiece[lst[j].X - 1, lst[j].Y - 1];
                if (start.Id == end.Id) if (min_way(start.X, start.Y, end.X, end.Y))
                        return true;
            }
        }
        return false;
    }
    //Kiem tra hoan tat game khong
    public bool checkFinish()
    {
        bool space = false;
        // kiem tra co pokemon hay chua
        for (int i = 0; i < rowPiece + 2; i++)
            for (int j = 0; j < colPiece + 2; j++)
                if (Matrix[j, i] != -1)
                    space = true;
        if (!space)
        {
            isWin = true;
            return true;
        }

        // auto tạo khi bí
        bool hasItem;
        // This repeats until some pair is matchable, reshuffling on each failed try. It only ends
        // if some shuffle produces a reachable pair.
        do
        {
            hasItem = HasItemToEat();
        } while (hasItem == false);
        return false;
    }
    public void FinishGame()
    {
        if(isWin)
        {
            level++;
            // Clearing a level gives two extra hints and one extra reshuffle. The score is kept
            // into the next level.
            currentSearch += 2;
            currentReset++;
            InitNewGame(true);
        }
    }

    public void TimeIsOut()
    {
        MainGame.Instance.mainGameState = MainGameState.FINISH;
        MainGame.Instance.ShowFinishWindows();
        AdsManager.Instance.ShowBanner();
    }

    public void SaveHighScore()
    {
        SaveData.DeleteSave();
        ScoreData scoreData = new ScoreData();
        scoreData.Name = lbName.text;
        scoreData.Score = currentMoney;
        Debug.Log("Save Hight score, name: " + scoreData.Name +", score: " + scoreData.Score);
        int mode = 1;
        if (GameMode.Mode == Mode.Easy)
            mode = 1;
        else if (GameMode.Mode == Mode.Normal)
            mode = 2;
        else
            mode = 3;
        SaveData.SaveHighScore(scoreData, mode);
    }

    /// <summary>
    /// Hoán đổi vị trí 2 Pokemon
    /// </summary>
    /// <param name="lstPoint"></param>
    public void SwapItem(List<Point> lstPoint)
    {
        for (int i = 0; i < lstPoint.Count; i++)
        {
            // Because of the exclusive upper bound, the last entry is never picked as rand; it can
            // still move when it is i.
            int rand = Random.Range(0, lstPoint.Count - 1);
            if (rand != i)
            {
                Piece p1 = PokemonPiece[lstPoint[i].X - 1, lstPoint[i].Y - 1];
                Piece p2 = PokemonPiece[lstPoint[rand].X - 1, lstPoint[rand].Y - 1];
                Swap(p1, p2);
            }
        }
    }

    public void Swap(Piece source, Piece target)
    {
        // Only ids move between pieces, not the Piece objects. Matrix is rewritten from the new
        // ids, so the board and the sprites stay in step.
        int temp = source.Id;
        source.SetImage(target.Id, scaleHeight);
        target.SetImage(temp, scaleHeight);
        Matrix[source.X + 1, source.Y + 1] = source.Id;
        Matrix[target.X + 1, target.Y + 1] = target.Id;
    }

    public UserData GetData()
    {
        UserData savedData = new UserData();
        savedData.Row = rowPiece;
        savedData.Col = colPiece;
        savedData.Level = level;
        savedData.Coint = currentMoney;
        savedData.Time = (int)TimerCount.Instance.currentTime;
        savedData.SetPokemonPiece(PokemonPiece);
        savedData.SetMatrix(Matrix);
        savedData.SearchTime = currentSearch;
        savedData.ResetTime = currentReset;
        if (GameMode.Mode == Mode.Easy)
            savedData.ModeEasy = 1;
        else if (GameMode.Mode == Mode.Normal)
            savedData.ModeEasy = 2;
        else
            savedData.ModeEasy = 3;

        return savedData;
    }

    

    #region Search, Reset
    internal void SearchPiece()
    {
        List<Point> lst = LstPoint();
        // so sanh lan luan de biet xem co pokemon nao bi an hay khong
        for (int i = 0; i < lst.Count - 1; i++)
        {
            for (int j = i + 1; j < lst.Count; j++)
            {
                // lay gia tri quan
                Piece start = PokemonPiece[lst[i].X - 1, lst[i].Y - 1];
                Piece end = PokemonPiece[lst[j].X - 1, lst[j].Y - 1];
                // On a dead board this falls through to the reshuffle loop below, and the hint
                // count is already spent.
                if (start.Id == end.Id) if (min_way(start.X, start.Y, end.X, end.Y))
                    {
                        // animation
                        tweenA = start;
                        tweenB = end;

                        start.PlaySelectedAnim();
                        end.PlaySelectedAnim();
                        return;
                    }
            }
        }

        bool hasItem;
        do
        {
            hasItem = HasItemToEat();
        } while (hasItem == false);
    }
    #endregion
    #region Draw Line
    void DrawEatLine()
    {
        for (int i = 0; i < lstLinePoint.Count - 1; i++)
        {
            StartCoroutine(DrawLine(lstLinePoint[i], lstLinePoint[i + 1]));
        }
    }

    IEnumerator DrawLine(Point pointStart, Point pointFinish)
    {
        Vector3 posStart = PointPosition(pointStart);
        Vector3 posFinish = PointPosition(pointFinish);

        // The sprite is centered between its two endpoints, and its height is their distance plus
        // ofsetLine.
        Vector3 average = new Vector3((posStart.x + posFinish.x) / 2, (posStart.y + posFinish.y) / 2, 0);
        GameObject go = ObjectPoolManager.Instance.PrfLine.Spawn(this.transform);
        go.transform.parent = this.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = average;
        UISprite sprite = go.GetComponent<UISprite>();
        sprite.height = (int)Vector3.Distance(posStart, posFinish) + ofsetLine;

        // Segments that touch the outer border are shortened by ofsetBack and moved back toward
        // the board, so a line drawn around the outside stays close to the tiles.
        if (pointStart.X == pointFinish.X && (pointStart.Y == -1 || pointFinish.Y == -1))//neu x bang nhau va y la` -1
        {
            go.transform.localPosition += new Vector3(0, ofsetBack / 2, 0);
            sprite.height -= ofsetBack;
        }
        else if (pointStart.Y == pointFinish.Y && pointFinish.Y == -1)//neu y bang nhau la` -1
        {
            go.transform.localPosition += new Vector3(0, ofsetBack, 0);
        }
        else if (pointStart.X == pointFinish.X && (pointStart.Y == rowPiece || pointFinish.Y == rowPiece))//neu x bang nhau va y la` rowPiece
        {
            go.transform.localPosition -= new Vector3(0, ofsetBack / 2, 0);
            sprite.height -= ofsetBack;
        }
        else if (pointStart.Y == pointFinish.Y && pointFinish.Y == rowPiece)//neu y bang nhau la` rowPiece
        {
            go.transform.localPosition -= new Vector3(0, ofsetBack, 0);
        }
        else if (pointStart.Y == pointFinish.Y && (pointStart.X == -1 || pointFinish.X == -1))//neu y bang nhau va x la` -1
        {
            go.transform.localPosition += new Vector3(ofsetBack / 2, 0, 0);
            sprite.height -= ofsetBack;
        }
        else if (pointStart.X == pointFinish.X && pointFinish.X == -1)//xu ly khi x bang nhau `bang -1
        {
            go.transform.localPosition += new Vector3(ofsetBack, 0, 0);
        }
        else if (pointStart.Y == pointFinish.Y && (pointStart.X == colPiece || pointFinish.X == colPiece))//neu y bang nhau va x la ColPiece
        {
            go.transform.localPosition -= new Vector3(ofsetBack / 2, 0, 0);
            sprite.height -= ofsetBack;
        }
        else if (pointStart.X == pointFinish.X && pointFinish.X == colPiece)//xu ly khi x bang nhau bang ColPiece
        {
            go.transform.localPosition -= new Vector3(ofsetBack, 0, 0);
        }
        // The line sprite is vertical by default, so a horizontal segment is rotated 90 degrees.
        if (pointStart.X != pointFinish.X)//xu ly khi nha x khac nhau
        {
            go.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        yield return new WaitForSeconds(lineTime);
        go.Recycle();
    }

    private Vector3 PointPosition(Point point)
    {
        // A border coordinate, -1 or colPiece / rowPiece, has no stored location. It is placed one
        // piece step beyond the nearest edge cell.
        if ((point.X > -1 && point.X < colPiece) && (point.Y > -1 && point.Y < rowPiece)) return PieceLocation[point.X, point.Y];
        {
            int x = point.X, y = point.Y;
            float X = 0, Y = 0;
            if (point.X == -1)
            {
                x = 0;
                X = -pieceWidth - padding;
            }
            if (point.Y == -1)
            {
                y = 0;
                Y = -pieceHeight - padding;
            }
            if (point.X == colPiece)
            {
                x = colPiece - 1;
                X = pieceWidth + padding;
            }
            if (point.Y == rowPiece)
            {
                y = rowPiece - 1;
                Y = pieceHeight + padding;
            }
            return PieceLocation[x, y] + new Vector3(X, Y, 0);
        }

    }
    #endregion
    #region Event Clicked
    public void BtnSearch_Clicked()
    {
        if(currentSearch > 0)
        {
            currentSearch--;
            txtSearchCount.text = currentSearch.ToString();
            
            SearchPiece();
        }
    }
    public void BtnReset_Clicked()
    {
        if (currentReset > 0)
        {
            currentReset--;
            txtResetCount.text = currentReset.ToString();
             
            bool hasItem;
            do
            {
                // This reshuffles at least once and keeps going until a matchable pair exists.
                SwapItem(LstPoint());
                hasItem = CanEat();
            } while (hasItem == false);
        }
    }

    public void RewardVideo()
    {
        currentSearch++;
        txtSearchCount.text = currentSearch.ToString();
    }
    #endregion

}
