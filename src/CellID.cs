/*
 * Holds a grid column and row; GetString forms the "x_y" board key.
 */
using UnityEngine;

public class CellID {
	public int x;
	public int y;

	public CellID(int _x, int _y){
		x = _x;
		y = _y;
	}

	public string GetString(){
		return x + "_" + y;
	}
}
