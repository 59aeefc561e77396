/*
 * Battle menu that also tints its crown image with the theme's crownColor, on top of the shared
 * recoloring.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBattleCtrl : MenuBaseCtrl
{
    /* fields */
    public Image crownImg;

    /* Method */
    public override void ApplyCurThemeAdditionalWork()
    {
        crownImg.color = ThemeCtrl.Instance.CurTheme.crownColor;
    }
}
