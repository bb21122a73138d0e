using UnityEngine;
using DG.Tweening;

/// <summary>
/// The UI of the find-items mode: the bar of found items and the win overlay.
/// </summary>
public class GammingUI : YaSingleMono<GammingUI>
{
    public CanvasGroup winUI;
    public Transform itemBar;

    public void StartGame()
    {
        winUI.alpha = 0;
        winUI.blocksRaycasts = false;
    }

    public void ShowWin()
    {
        winUI.alpha = 1;
        winUI.blocksRaycasts = true;
    }

    /// <summary>
    /// Moves a found item into the item bar.
    /// </summary>
    public void MovingItem(PZG_TapFind item)
    {
        item.transform.SetParent(itemBar);
        item.transform.DOLocalMove(Vector3.zero, 0.5f);
    }
}
