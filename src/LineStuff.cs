using UnityEngine;

/// <summary>
/// One link of a YaSelectContainer: the tile on the other end and the line the two share.
/// </summary>
public struct LineStuff
{
    public YaSelectContainer otherContainer;
    public LineRenderer line;
}

/// <summary>
/// Which links YaSelectContainer.RemoveLine clears.
/// </summary>
public enum RemoveLineType
{
    Left,
    Right,
    Both
}

public delegate void SelectContainer(YaSelectContainer container);
