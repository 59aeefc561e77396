/*
 * Theme shop. On Start it builds one tile per theme from ThemeCtrl, each wired to
 * OnClickChooseTheme, then pads with empty tiles up to 12. Choosing a tile does nothing if it is
 * already selected, or unowned and unaffordable. Otherwise it buys the theme with coins if needed,
 * applies it and redraws the old and new selected tiles. Opening hides the banner; closing may
 * restore it and refreshes the game-over coin count.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuThemeCtrl : MenuBaseCtrl
{
    /* fields */
    private const int MaxThemeItemNum = 12;

    public GameObject PrefabMenuItemTheme;
    public Text coinTxt;
    public Transform themeFrame;

    private MenuItemThemeCtrl selectedTheme;

    /* Unity methods */
    private void Start()
    {
        // Starts at 1, so after the loop it holds the number of the first empty slot. With 5
        // themes it ends at 6, and the padding loop adds tiles 6 to 12, 7 in all. With 12 or more
        // themes no padding is added.
        int themeCount = 1;

        foreach (Theme theme in ThemeCtrl.Instance.themes)
        {
            GameObject goTheme = Instantiate(PrefabMenuItemTheme, themeFrame);
            MenuItemThemeCtrl ctrl = goTheme.GetComponent<MenuItemThemeCtrl>();
            ctrl.SetData(theme);
            ctrl.Show();

            if (ctrl.IsSelected())
            {
                selectedTheme = ctrl;
            }

            // ctrl is declared inside the loop body, so each listener captures its own tile.
            UnityEvent clickEvent = new UnityEvent();
            clickEvent.AddListener(
                delegate
                {
                    OnClickChooseTheme(ctrl);
                }
            );
            goTheme.GetComponent<ZoomButtonCtrl>().onClick = clickEvent;
            themeCount++;
        }

        // Empty tiles get no click listener here.
        for (int i = themeCount; i <= MaxThemeItemNum; i++)
        {
            GameObject go = Instantiate(PrefabMenuItemTheme, themeFrame);
            MenuItemThemeCtrl ctrl = go.GetComponent<MenuItemThemeCtrl>();
            ctrl.SetData(null);
            ctrl.Show();
        }
    }

    /* Method */
    public void Show()
    {
        AdCtrl.Instance.HideBanner();

        gameObject.SetActive(true);
        coinTxt.text = Setting.GetCoin().ToString();
    }

    /* Custom methods */
    public void OnClickClose()
    {
        // The banner is restored only under the same play-count rule used for other ads.
        if (Setting.IsEnoughPlayToShowAds())
        {
            AdCtrl.Instance.ShowBanner();
        }
        MenuCtrl.Instance.menuGameOver.UpdateCoin();
        gameObject.SetActive(false);
    }

    public void OnClickChooseTheme(MenuItemThemeCtrl ctrl)
    {
        
        Theme theme = ctrl.GetData();
        int themeId = (int)theme.id;
        if (ctrl.IsSelected())
        {
            return;
        }
        
        // Switching to an owned theme is free; an unowned one needs coins of at least its price.
        if (!Setting.IsBoughtThemeId(themeId) && Setting.GetCoin() < theme.price)
        {
            return;
        }

        if (!Setting.IsBoughtThemeId(themeId))
        {
            // For example, 100 coins and a price of 60 leave 40, and the theme is saved as owned.
            Setting.SetCoin(Setting.GetCoin() - theme.price);
            coinTxt.text = Setting.GetCoin().ToString();
            Setting.SetBoughtThemeId(themeId, true);
        }

        ThemeCtrl.Instance.SetTheme(themeId);
        // The previous tile is redrawn before the reference moves, so both the old and new tiles
        // get their borders updated.
        selectedTheme.Show();
        selectedTheme = ctrl;
        ctrl.Show();
    }
}
