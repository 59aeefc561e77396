/*
 * Base for menus that recolor themselves from ThemeCtrl's current theme. ApplyCurTheme paints the
 * optional background with bgColor and each listed image and text with numberColor. It then calls
 * ApplyCurThemeAdditionalWork so a subclass can tint its own extra parts.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class MenuBaseCtrl : MonoBehaviour
{
    /* fields */
    public Image bgToChangeColor;
    public Image[] imagesToChangeColor;
    public Text[] textsToChangeColor;

    /* Method */
    public void ApplyCurTheme()
    {
        // Only the background is optional here.
        if (bgToChangeColor != null)
        {
            bgToChangeColor.color = ThemeCtrl.Instance.CurTheme.bgColor;
        }
        foreach (Image img in imagesToChangeColor)
        {
            img.color = ThemeCtrl.Instance.CurTheme.numberColor;
        }
        foreach (Text txt in textsToChangeColor)
        {
            txt.color = ThemeCtrl.Instance.CurTheme.numberColor;
        }

        ApplyCurThemeAdditionalWork();
    }

    /// <summary>
    /// Empty by default; an override runs after the shared recoloring.
    /// </summary>
    public virtual void ApplyCurThemeAdditionalWork()
    {
    }
}
