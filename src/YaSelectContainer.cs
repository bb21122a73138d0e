/*
 * Keeps one tile's grid cell and its links to the tiles on either side, and shows the tile's frame
 * while it is selected or linked. SetLeftLine and SetRightLine each record one side only, while
 * RemoveLine clears both ends of a link and destroys the line object. Every change ends in
 * Refresh, which makes the frame image fully opaque or fully transparent. Pointer presses and
 * hovers are passed to subscribers through events.
 */
using UnityEngine;
using UnityEngine.UI;

public class YaSelectContainer : MonoBehaviour
{
    public Image emojiSprite;
    public Transform leftPoint, rightPoint;
    /// <summary>
    /// This is assigned in Awake, so Refresh and every method that calls it rely on Awake having
    /// run first.
    /// </summary>
    private Image myImg;
    public int indexX;
    public int indexY;
    public bool isEdge;
    public bool selected;

    /// <summary>
    /// A null value means there is no link on that side. Otherwise it holds the neighbour tile and
    /// the line object the two tiles share.
    /// </summary>
    public LineStuff? leftLineStuff;
    public LineStuff? rightLineStuff;

    public event SelectContainer OnPointDownEvent;

    public event SelectContainer OnPointEnterEvent;
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        myImg = GetComponent<Image>();
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    public void RemoveLine(RemoveLineType type)
    {
        // RemoveLineType.Left clears only the left link and Right clears only the right link. Any
        // other value clears both. The neighbour's opposite field is cleared and refreshed, so its
        // frame hides unless it is still selected or linked elsewhere.
        if (type != RemoveLineType.Right && leftLineStuff != null)
        {
            leftLineStuff.Value.otherContainer.rightLineStuff = null;
            leftLineStuff.Value.otherContainer.Refresh();
            Destroy(leftLineStuff.Value.line);
            leftLineStuff = null;
        }

        if (type != RemoveLineType.Left && rightLineStuff != null)
        {
            rightLineStuff.Value.otherContainer.leftLineStuff = null;
            rightLineStuff.Value.otherContainer.Refresh();
            Destroy(rightLineStuff.Value.line);
            rightLineStuff = null;
        }

        Refresh();
    }


    /// <summary>
    /// 设置左侧连接
    /// </summary>
    public void SetLeftLine(YaSelectContainer other, LineRenderer line)
    {
        // Only this tile's side is stored, so the neighbour's SetRightLine must also be called for
        // RemoveLine to find both ends. A null tile or a null line clears the link instead.
        if (other == null || line == null)
        {
            leftLineStuff = null;
        }
        else
        {
            leftLineStuff = new LineStuff
            {
                otherContainer = other,
                line = line
            };
        }
        Refresh();
    }

    /// <summary>
    /// 设置右侧连接
    /// </summary>
    public void SetRightLine(YaSelectContainer other, LineRenderer line)
    {
        if (other == null || line == null)
        {
            rightLineStuff = null;
        }
        else
        {
            rightLineStuff = new LineStuff
            {
                otherContainer = other,
                line = line
            };
        }
        Refresh();
    }

    /// <summary>
    /// 设置选择
    /// </summary>
    public void SetSelect(bool isSelected)
    {
        selected = isSelected;
        Refresh();
    }

    public void Refresh()
    {
        if (selected || leftLineStuff != null || rightLineStuff != null)
        {
            ShowFrameNoJudge(true);
        }
        else
        {
            ShowFrameNoJudge(false);
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    private void ShowFrameNoJudge(bool show)
    {
        if (show)
        {
            // Only the alpha changes. The Image stays enabled and is fully transparent when
            // hidden.
            myImg.color = Color.white;
        }
        else
        {
            myImg.color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void SetUp(Sprite sprite, int indexX, int indexY, bool isEdge)
    {
        this.indexX = indexX;
        this.indexY = indexY;
        this.isEdge = isEdge;
        emojiSprite.sprite = sprite;
    }

    public void OnPointerEnter()
    {
        OnPointEnterEvent?.Invoke(this);
    }

    public void OnPointerDown()
    {
        OnPointDownEvent?.Invoke(this);
    }


    private void OnDestroy()
    {
        // All handlers are dropped once the tile is destroyed.
        OnPointDownEvent = null;
        OnPointEnterEvent = null;
    }
}
