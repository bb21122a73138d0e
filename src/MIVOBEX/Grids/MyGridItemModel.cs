using UnityEngine;

namespace MIVOBEX.Grids
{
	/// <summary>
	/// This class holds the data/model of each item in the grid.
	/// </summary>
	public class MyGridItemModel
	{
		public int levelIndex;
		public int maozhua;
		public bool isLock;
		public string title;
		public string levelName;
		public Color color;

		public Sprite sprite;
	}
}
