/*
 * Mutable integer grid coordinate pair that prints itself as "(x,y)".
 */
using UnityEngine;

public struct Point
{
	private int x;
	public int X
	{
		get { return x; }
		set { x = value; }
	}

	private int y;
	public int Y
	{
		get { return y; }
		set { y = value; }
	}

	public Point(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public override string ToString ()
	{
		return "(" + x + "," + y + ")";
	}
}
