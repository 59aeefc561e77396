/*
 * Holds the themes and applies the saved choice. CurTheme finds the theme whose id matches the id
 * saved in Setting, and at Start and on each SetTheme every menu reapplies it.
 */
using UnityEngine;

public class ThemeCtrl : MonoBehaviour
{
    /* fields */
    public Theme[] themes;

    /* class variables */
    public static ThemeCtrl Instance { get; private set; }

    /// <summary>
    /// The theme of the saved theme id.
    /// </summary>
    public Theme CurTheme
    {
        get
        {
            // Gives null if no theme has the saved id.
            return System.Array.Find(themes, t => (int)t.id == Setting.GetThemeId());
        }
    }

    /* Unity method */
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // This runs in Start rather than Awake because MenuCtrl.Instance and its menus must
        // already be set.
        ApplyCurThemeToMenus();
    }

    /* Method */
    public void SetTheme(int themeId)
    {
        // The id is saved first, because the menus read CurTheme while they apply it.
        Setting.SetThemeId(themeId);
        ApplyCurThemeToMenus();
    }

    private void ApplyCurThemeToMenus()
    {
        MenuCtrl menus = MenuCtrl.Instance;
        foreach (MenuBaseCtrl menu in new MenuBaseCtrl[] { menus.menuBattle, menus.menuCongrats,
            menus.menuContinue, menus.menuGameOver, menus.menuPause, menus.menuRate, menus.menuTheme })
        {
            menu.ApplyCurTheme();
        }
    }
}
