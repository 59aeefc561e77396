/*
 * Holds references to every menu of the battle scene and exposes itself through a static Instance,
 * so menus and controllers can reach one another. At Start only the battle menu stays active; each
 * other menu is hidden until something shows it.
 */
using UnityEngine;

public class MenuCtrl : MonoBehaviour
{
    /* store all UI for each scene */
    public MenuBattleCtrl menuBattle;
    public MenuCongratsCtrl menuCongrats;
    public MenuContinueCtrl menuContinue;
    public MenuGameOverCtrl menuGameOver;
    public MenuPauseCtrl menuPause;
    public MenuRateCtrl menuRate;
    public MenuThemeCtrl menuTheme;

    /* class variables */
    public static MenuCtrl Instance { get; private set; }

    /* Unity Method */
    void Awake()
    {
        // Awake runs before the scene's Start methods, so code in Start can already use Instance.
        Instance = this;
    }

	void Start()
	{
        menuBattle.gameObject.SetActive(true);
        menuCongrats.gameObject.SetActive(false);
        menuContinue.gameObject.SetActive(false);
        menuGameOver.gameObject.SetActive(false);
        menuPause.gameObject.SetActive(false);
        menuRate.gameObject.SetActive(false);
        menuTheme.gameObject.SetActive(false);
    }
}
