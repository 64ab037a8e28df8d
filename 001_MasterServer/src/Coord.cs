/*
 * Integer tile position whose SqrMagnitude gives squared distance, e.g. (0,0) to (3,4) gives 25.
 */
using UnityEngine;

struct Coord 
{
	public int tileX;
	public int tileY;

	public Coord(int x, int y)
	{
		tileX = x;
		tileY = y;
	}

	public float SqrMagnitude(Coord coordB) 
	{
		return (tileX-coordB.tileX)*(tileX-coordB.tileX) + (tileY-coordB.tileY)*(tileY-coordB.tileY);
	}
}
