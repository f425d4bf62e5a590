/// <summary>
/// Plain holder of a piece Id and grid X, Y, printed as "{Id, X, Y}".
/// </summary>
public class PokePiece
{
    public int Id { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
	
	public PokePiece () {
	}
	
    public override string ToString()
    {
        return "{" + Id + ", " + X + ", " + Y + "}";
    }
}
