using UnityEngine;

public enum ThemeId
{
    Classic,
    Night,
    Ocean
}

/// <summary>
/// One colour theme of the shop; theme 0 is owned from the start.
/// </summary>
[System.Serializable]
public class Theme
{
    /* fields */
    public ThemeId id;
    public int price;
    public Color bgColor;
    public Color numberColor;
    public Color crownColor;
    public Color continueColor;
    public Color placeholderColor;
    public Sprite shopInnerImg;
}
