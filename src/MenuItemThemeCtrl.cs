/*
 * One tile in the theme shop. SetData stores a Theme, or null for an empty slot, and Show redraws
 * the tile from it and from Setting. A null theme shows a coming-soon slot, an owned theme shows
 * its shop image, and an unowned one shows its price. The border marks whether the theme's id
 * equals the saved theme id.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuItemThemeCtrl : MonoBehaviour
{
    /* fields */
    public Image innerImg;
    public Image borderImg;
    public GameObject coinContainer;
    public Text coinTxt;
    public GameObject commingSoon;

    public Sprite selectedBorderImg;
    public Sprite unselectedBorderImg;

    private Theme theme;

    /* methods */
    public void SetData(Theme t)
    {
        theme = t;
    }

    public Theme GetData()
    {
        return theme;
    }

    public void Show()
    {
        if (theme == null)
        {
            commingSoon.SetActive(true);
            innerImg.enabled = false;
            coinContainer.SetActive(false);
            // Returning here matters: IsSelected reads theme.id and cannot run for an empty slot.
            return;
        }

        if (Setting.IsBoughtThemeId((int)theme.id))
        {
            innerImg.sprite = theme.shopInnerImg;
            coinContainer.SetActive(false);
            commingSoon.SetActive(false);
        }
        else
        {
            coinTxt.text = theme.price.ToString();
            coinContainer.SetActive(true);
            commingSoon.SetActive(false);
        }

        if (IsSelected())
        {
            borderImg.sprite = selectedBorderImg;
        }
        else
        {
            borderImg.sprite = unselectedBorderImg;
        }
    }

    /// <summary>
    /// Compares against the id saved in Setting; call it only when a theme is set.
    /// </summary>
    public bool IsSelected()
    {
        return (Setting.GetThemeId() == (int)theme.id);
    }
}
