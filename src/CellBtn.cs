using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The button of one level cell in the menu grid.
/// </summary>
public class CellBtn : MonoBehaviour, IPointerClickHandler
{
    public int cellLevelIndex;      //1-based
    public bool isLock;

    public void OnPointerClick(PointerEventData eventData)
    {
        var menu = YaSingleMono<MenuController>.Instance;
        // This press stopped a fling of the grid: it only clears the flag.
        if (menu.stoped)
        {
            menu.stoped = false;
            return;
        }
        if (isLock)
        {
            return;
        }
        menu.curLevelIndex = cellLevelIndex;
        menu.HideMenu();
        YaSingleMono<CanvasController>.Instance.StartNextLevel();
    }
}
