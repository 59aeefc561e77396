/*
 * Loads the scene named "Battle" when the play button is clicked; that name must match a scene in
 * the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeCtrl : MonoBehaviour
{
    /* custom method */
    public void OnClickPlay()
    {
        SceneManager.LoadScene("Battle");
    }
}
