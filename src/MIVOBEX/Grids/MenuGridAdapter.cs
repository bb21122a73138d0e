/*
 * Fills a level-select grid. SetUpMenu creates the data helper, starts the base adapter, then adds
 * one gray model for each level, numbered from 1. Each time a cell is shown or recycled,
 * UpdateCellViewsHolder sets that model's lock state, maozhua value, title and level name from
 * MenuController and CanvasController, then passes the model to the views holder. StopMovement
 * sets a fast-scroll flag on MenuController, and OnScrollPositionChanged clears it when the scroll
 * reaches either end.
 */
using System.Collections;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;


namespace MIVOBEX.Grids
{

	public class MenuGridAdapter : GridAdapter<GridParams, MyGridItemViewsHolder>
	{
		public SimpleDataHelper<MyGridItemModel> Data { get; private set; }
		public Sprite lockSprite;
		/// <summary>
		/// Left empty so base setup waits for SetUpMenu, which must run once before the grid is
		/// used.
		/// </summary>
		protected override void Start()
		{
		}

		public void SetUpMenu(int levelCount)
        {

			Data = new SimpleDataHelper<MyGridItemModel>(this);
			// Data is created before the base starts because UpdateCellViewsHolder indexes into
			// it.
			base.Start();

			RetrieveDataAndUpdate(levelCount);
		}

		
		public override void StopMovement()
		{
			if (this.Velocity.magnitude > 300) //过滤鼠标拖拽时数据错误
            {
				YaSingleMono<MenuController>.Instance.stoped = true;
			}
			base.StopMovement();
		}

        protected override void UpdateCellViewsHolder(MyGridItemViewsHolder newOrRecycled)
		{
            var model = Data[newOrRecycled.ItemIndex];
			// With unlockLevelIndex 3, indices 0 and 1 get maozhua 1, index 2 is unlocked with
			// maozhua 2, and index 3 onward is locked with 0.
			if (newOrRecycled.ItemIndex > YaSingleMono<MenuController>.Instance.unlockLevelIndex -1)
			{
				model.isLock = true;
				model.maozhua = 0;
			}
			else
			{
				model.isLock = false;
				model.maozhua = 1;
			}

			if(newOrRecycled.ItemIndex == YaSingleMono<MenuController>.Instance.unlockLevelIndex - 1)
            {
				model.maozhua = 2;
			}

			model.title = "Lv."+(newOrRecycled.ItemIndex+1).ToString();
			// allBrainLevels needs an entry for every item index in Data.
			model.levelName = YaSingleMono<CanvasController>.Instance.allBrainLevels[newOrRecycled.ItemIndex];
			newOrRecycled.UpdateViews(model);

		}

		protected override void OnBeforeRecycleOrDisableCellViewsHolder(MyGridItemViewsHolder inRecycleBinOrVisible, int newItemIndex)
		{
			base.OnBeforeRecycleOrDisableCellViewsHolder(inRecycleBinOrVisible, newItemIndex);
		}

		public void AddItemsAt(int index, IList<MyGridItemModel> items)
		{
			Data.List.InsertRange(index, items);
			Data.NotifyListChangedExternally();
		}

		public void RemoveItemsFrom(int index, int count)
		{
			Data.List.RemoveRange(index, count);
			Data.NotifyListChangedExternally();
		}

		public void SetItems(IList<MyGridItemModel> items)
		{
			Data.ResetItems(items);
		}

		void RetrieveDataAndUpdate(int count)
		{
			// The coroutine adds its items before its first yield, so they are already in Data
			// when StartCoroutine returns.
			StartCoroutine(FetchMoreItemsFromDataSourceAndUpdate(count));
		}

        protected override void OnScrollPositionChanged(double normPos)
        {
			base.OnScrollPositionChanged(normPos);

			if (normPos >= 1 || normPos <= 0)
            {
				if (YaSingleMono<MenuController>.Instance.stoped)
				{
					YaSingleMono<MenuController>.Instance.stoped = false;
				}

			}
		}

        IEnumerator FetchMoreItemsFromDataSourceAndUpdate(int count)
		{


			var items = new MyGridItemModel[count];
			for (int i = 0; i < count; ++i)
			{
				MyGridItemModel model = new MyGridItemModel();
				model.levelIndex = i + 1;
				model.title = (i + 1).ToString();
				model.color = Color.gray;

				items[i] = model;
			}

			OnDataRetrieved(items);

			yield break;
		}

		void OnDataRetrieved(MyGridItemModel[] newItems)
		{
			Data.List.AddRange(newItems);
			Data.NotifyListChangedExternally();
		}
	}
}
