/*
 * Tints the background with the current theme's placeholder color each time it is enabled, so a
 * reactivated object picks up a changed theme.
 */
using UnityEngine;

public class PlaceholderCtrl : MonoBehaviour
{
    /* fields */
    public SpriteRenderer bg;

    /* Unity method */
    private void OnEnable()
    {
        bg.color = ThemeCtrl.Instance.CurTheme.placeholderColor;
    }
}
