/*
 * Maps the Escape key, the Android back button, to stepping back one level. It closes the open
 * popup if there is one; otherwise it leaves play for the title screen. From the title it hands
 * off to the SDK's quit handler.
 */
using UnityEngine;
using ZenraNia;

public class AndroidButtonController : MonoBehaviour
{
    #region properties

    public LocalizedTextCollection quitGameTitle;
    public LocalizedTextCollection quitGameQuestion;
    public LocalizedTextCollection quitGameAffirmative;
    public LocalizedTextCollection quitGameNegative;

    #endregion

    #region Mono
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Ignored while the loading window is up; other game states do nothing.
            if (!UIController.I.loadingWindow.isLoading)
            {
                if (UIController.I.actualPopup != null)
                {
                    UIController.I.actualPopup.Close();
                }
                else
                {
                    if (GameManager.I.gameState == GameState.Playing)
                    {
                        GameManager.I.SetGameState(GameState.GameTitle);
                    }
                    else if(GameManager.I.gameState == GameState.GameTitle)
                    {
                        CytarenSdk.Instance.OnQuitGame();
                    }
                }
            }
        }
    }
    #endregion
}
