using System;
using System.Collections.Generic;
using UnityEngine;

/*The map is stored with x increasing to right and y increasing to bottom,
even rows are offsetted to right*/
public class Map{
    /// <summary>
    /// The values are the character codes of '0' to '4', so a map string character casts straight
    /// to a Tile.
    /// </summary>
    public enum Tile { grass = 48, pavement = 50, marsh = 51, water = 49, rock = 52};

    public readonly List<List<Tile>> tiles;
    public readonly int width, height;

	public Map(string map, int width, int height){
        tiles = new List<List<Tile>>();
        this.width = width;
        this.height = height;
        for (int y = 0; y < height; y++){
            List<Tile> row = new List<Tile>();
            for(int x = 0; x < width; x++){
                // Character y*width+x is tile (x, y), stored as tiles[y][x].
                Tile tile = (Tile)(map[y * width + x]);
                row.Add(tile);
            }
            tiles.Add(row);
        }
	}
	
	/*returns all the coordinates of tiles that are neighbours of (x, y)*/
	public List<Tuple<int, int>> neighbours(int x, int y){
		List<Tuple<int, int>> result = new List<Tuple<int, int>>();
        if (x > 0) result.Add(new Tuple<int, int>(x - 1, y));
        if (x < width - 1) result.Add(new Tuple<int, int>(x + 1, y));
        if (y > 0) result.Add(new Tuple<int, int>(x, y - 1));
        if (y < height - 1) result.Add(new Tuple<int, int>(x, y + 1));
        // Odd rows take their diagonal neighbours to the left and even rows to the right, because
        // even rows are shifted right.
        if (y % 2 == 1){
            if (x > 0 && y > 0) result.Add(new Tuple<int, int>(x - 1, y - 1));
            if (x > 0 && y < height - 1) result.Add(new Tuple<int, int>(x - 1, y + 1));
        }else{
            if (x < width - 1 && y > 0) result.Add(new Tuple<int, int>(x + 1, y - 1));
            if (x < width - 1 && y < height - 1) result.Add(new Tuple<int, int>(x + 1, y + 1));
        }
        return result;	
	}
	/*calculates the distance between 2 hexes*/
	public static int distance(int x1, int y1, int x2, int y2){
		// Expects axial coordinates, with the third cube coordinate equal to -x-y. Example: (0,0)
		// to (2,-1) gives (2+1+1)/2 = 2.
		int dx = Mathf.Abs(x1 - x2);
		int dy = Mathf.Abs(y1 - y2);
		int dz = Mathf.Abs(x1 + y1 - x2 - y2);
		return (dx + dy + dz) / 2;
    }
	/*calculates the offset for even rows*/
	public static int axialOffset(int y){
		// Rows 3 and 4 give -2, and row 5 gives -3.
		return -(y + y % 2)/2;
	}
	/*rounds matrix values to integers while keepeing the constraint that their sum is zero*/
	public static Tuple<int, int> roundToOffset(float x, float y, float z){
		int rx = (int)Mathf.Round(x);
        int ry = (int)Mathf.Round(y);
        int rz = (int)Mathf.Round(z);
        float dx = Mathf.Abs(x - rx);
        float dy = Mathf.Abs(y - ry);
        float dz = Mathf.Abs(z - rz);
        // The component with the largest rounding error is rebuilt from the other two so the three
        // still sum to zero. The axial column is then turned back into offset.
        if (dx > dz && dx > dy){
            rx = -ry - rz;
        }
        else if (dy > dz){
            ry = -rx - rz;
        }
		rx -= axialOffset(ry);
        return new Tuple<int, int>(rx, ry);
	}
}
