using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a level's icon in a menu cell.
/// </summary>
public class ImageLoader : MonoBehaviour
{
    Image img;

    public void LoadLevelName(string levelName, bool isLock = false)
    {
        if (img == null)
        {
            img = GetComponent<Image>();
        }
        img.sprite = Resources.Load<Sprite>("LevelIcons/" + levelName);
        // A locked level's icon is greyed.
        img.color = isLock ? Color.gray : Color.white;
    }
}
