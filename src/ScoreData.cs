/// <summary>
/// One row of a high-score table.
/// </summary>
public class ScoreData
{
	public string Name;
	public int Score;
}
