/*
 * Binds the level cell prefab's child components once in CollectViews. UpdateViews then copies a
 * model's level index and lock flag to the button, and sets the lock icon, title text, level image
 * and at most one of two markers.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;
using UnityEngine;
using UnityEngine.UI;


namespace MIVOBEX.Grids
{
	/// <summary>
	/// This class keeps references to each part of the item prefab (<see cref="MyGridItemModel"/>).
	/// </summary>
	public class MyGridItemViewsHolder : CellViewsHolder
	{
		public Image backgroundImage;
		public CellBtn cellBtn;
		public ImageLoader imageLoader;

		public Image lockImg;
		public Text levelName;
	
		public Image zhua1;
		public Image zhua2;
		public override void CollectViews()
		{
			base.CollectViews();


			// Paths are relative to the cell root and must match the prefab's child names.
			views.GetComponentAtPath("BackgroundImage", out backgroundImage);

			views.GetComponentAtPath("CellButton", out cellBtn);
			views.GetComponentAtPath("Mask/Image", out imageLoader);
			views.GetComponentAtPath("Lock", out lockImg);
			views.GetComponentAtPath("LevelName", out levelName);
			views.GetComponentAtPath("zhua1", out zhua1);
			views.GetComponentAtPath("zhua2", out zhua2);



		}
		public void UpdateViews(MyGridItemModel model)
		{
			cellBtn.cellLevelIndex = model.levelIndex;
			cellBtn.isLock = model.isLock;
			lockImg.enabled = cellBtn.isLock;
			levelName.text = model.title;
			if(model.isLock)
            {
				imageLoader.LoadLevelName(model.levelName,true);
			}
            else
            {
				imageLoader.LoadLevelName(model.levelName);

			}

			// Both markers are cleared first, so maozhua 0 or any value other than 1 or 2 shows
			// neither of them.
			zhua1.enabled = false;
			zhua2.enabled = false;

			if (model.maozhua == 1)
			{
				zhua1.enabled = true;
			}
			else if(model.maozhua == 2)
            {
				zhua2.enabled = true;
			}
		}
	}
}
