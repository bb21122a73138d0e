using UnityEngine;
using MIVOBEX.Grids;

/// <summary>
/// The level menu and the player's progress. Level numbers are 1-based.
/// </summary>
public class MenuController : YaSingleMono<MenuController>
{
    public int curLevelIndex = 1;
    public int levelCount;
    public int unlockLevelIndex = 1;
    /// <summary>
    /// Set when a press stopped a fling of the grid, so the press does not pick a level.
    /// </summary>
    public bool stoped;

    public CanvasGroup menuUI;
    public MenuGridAdapter gridAdapter;

    public void InitMenuController()
    {
        curLevelIndex = ClampLevel(PlayerPrefs.GetInt("CurLevelIndex", 1));
        unlockLevelIndex = ClampLevel(PlayerPrefs.GetInt("UnlockLevelIndex", 1));
        gridAdapter.SetUpMenu(levelCount);
    }

    int ClampLevel(int index)
    {
        if (index > levelCount)
        {
            index = levelCount;
        }
        if (index < 1)
        {
            index = 1;
        }
        return index;
    }

    public void ShowMenu()
    {
        menuUI.alpha = 1;
        menuUI.blocksRaycasts = true;
        // The cells show the lock and paw states of the current progress.
        gridAdapter.Refresh();
    }

    public void HideMenu()
    {
        menuUI.alpha = 0;
        menuUI.blocksRaycasts = false;
    }

    public void SetToNextLevel()
    {
        curLevelIndex++;
        // After the last level play goes on from level 1.
        if (curLevelIndex > levelCount)
        {
            curLevelIndex = 1;
        }
        if (unlockLevelIndex < curLevelIndex)
        {
            unlockLevelIndex = curLevelIndex;
        }
        PlayerPrefs.SetInt("CurLevelIndex", curLevelIndex);
        PlayerPrefs.SetInt("UnlockLevelIndex", unlockLevelIndex);
    }
}
