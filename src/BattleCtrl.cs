using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The round: its score, the game over, going on after a revive, and waiting for the player's tap.
/// </summary>
public class BattleCtrl : MonoBehaviour
{
    /* fields */
    // Set by the board as the round goes on.
    public int score;
    public HandTapAnimCtrl handTapAnim;

    /* class variables */
    public static BattleCtrl Instance { get; private set; }

    /* Unity method */
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ToWaittingStartMode();
    }

    /* Method */
    public void GameOver()
    {
        Setting.IncreasePlayCount();
        if (score > Setting.GetRecord())
        {
            Setting.SetRecord(score);
        }
        MenuCtrl.Instance.menuGameOver.Show(score, Setting.IsEnoughPlayToShowAds());
    }

    public void Continue()
    {
        ToWaittingStartMode();
    }

    public void ToWaittingStartMode()
    {
        handTapAnim.Show();
    }

    /* Custom method */
    public void OnClickRestart()
    {
        SceneManager.LoadScene("Battle");
    }
}
