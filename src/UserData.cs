using System.Collections.Generic;

/// <summary>
/// A saved game: board size, progress, counters, pieces and the bordered matrix.
/// </summary>
public class UserData
{
	public int Row;
	public int Col;
	public int Level;
	public int Coint;
	public int Time;
	public int SearchTime;
	public int ResetTime;
	/// <summary>
	/// 1 Easy, 2 Normal, 3 Hard.
	/// </summary>
	public int ModeEasy;
	/// <summary>
	/// Piece (c, r) is at index c + r * Col.
	/// </summary>
	public List<PokePiece> PokePiece = new List<PokePiece> ();
	/// <summary>
	/// The (Col + 2) x (Row + 2) matrix, its last index running fastest.
	/// </summary>
	public List<int> Matrix = new List<int> ();

	public void SetPokemonPiece (Piece[,] pieces)
	{
		PokePiece.Clear ();
		for (int r = 0; r < pieces.GetLength (1); r++)
		{
			for (int c = 0; c < pieces.GetLength (0); c++)
			{
				PokePiece.Add (new PokePiece { Id = pieces[c, r].Id, X = pieces[c, r].X, Y = pieces[c, r].Y });
			}
		}
	}

	public void SetMatrix (int[,] matrix)
	{
		Matrix.Clear ();
		foreach (int cell in matrix)
		{
			Matrix.Add (cell);
		}
	}

	public int[,] GetMatrix ()
	{
		int[,] matrix = new int[Col + 2, Row + 2];
		for (int i = 0; i < Matrix.Count; i++)
		{
			matrix[i / (Row + 2), i % (Row + 2)] = Matrix[i];
		}
		return matrix;
	}
}
