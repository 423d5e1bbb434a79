/*
 * Runs the startup screen. It sets quality and frame rate, then loads the game manager's first
 * scene additively while an intro animation plays, and lets that scene activate only after the
 * animation reports its end. OnIntroStarted and OnIntroEnded are public hooks for the animation.
 * Update watches the two flags and does the handoff once. If the first scene is already loaded,
 * Start skips the intro and hands off at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZenraNia;

public class Intro : MonoBehaviour
{
    public AudioClip introClip;
    public Canvas introCanvas;
    Animator animator;
    AsyncOperation sceneLoader;
    bool isIntroEnded;
    bool isSceneLoaded;

    public void OnIntroStarted ()
    {
        Singleton<GameManager>.instance.soundKit.PlayClip (introClip, SoundKitChannel.SFX_CHANNEL);
    }
    public void OnIntroEnded ()
    {
        isIntroEnded = true;
    }
    void ApplySettings ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Screens at least 1334 pixels wide get quality level 2 and narrower ones get level 1.
            // For example, width 1334 gives 2 and width 750 gives 1.
            if (Screen.width >= 1334) QualitySettings.SetQualityLevel (2);
            else QualitySettings.SetQualityLevel (1);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            QualitySettings.SetQualityLevel (1);
        }

        Application.targetFrameRate = 60;
    }
    IEnumerator LoadLevel ()
    {
        // An empty first scene name skips loading and leaves sceneLoader null, which is why Update
        // checks it before use.
        if (Singleton<GameManager>.instance.firstSceneName.Length > 0)
        {
            sceneLoader = SceneManager.LoadSceneAsync (Singleton<GameManager>.instance.firstSceneName, LoadSceneMode.Additive);
            // The loaded scene is held inactive, so this yield stays pending until Update sets
            // allowSceneActivation.
            sceneLoader.allowSceneActivation = false;
            yield return sceneLoader;
        }
    }

    IEnumerator PlayDelayed ()
    {
        yield return new WaitForSeconds (1f);
        animator.Play ("IntroAnimation");
    }

    void Start ()
    {
        Singleton<GameManager>.instance.SetGameState (GameState.AppStart);
        ApplySettings ();
        animator = GetComponent<Animator> ();

        Scene firstScene = SceneManager.GetSceneByName (Singleton<GameManager>.instance.firstSceneName);
        // When the first scene is already loaded, it is made active straight away. Setting
        // isSceneLoaded stops Update from repeating the handoff.
        if (firstScene.isLoaded)
        {
            isSceneLoaded = true;
            SceneManager.SetActiveScene (firstScene);
            introCanvas.gameObject.SetActive (false);
            Singleton<GameManager>.instance.SetGameState (GameState.GameTitle);
            OnIntroEnded ();
        }
        else
        {
            // Loading and the delayed animation run in parallel, and the animation starts one
            // second in. Its OnIntroEnded event lets the next Update release the scene.
            StartCoroutine (LoadLevel ()); StartCoroutine (PlayDelayed());
        }
    }
    void Update ()
    {
        // isSceneLoaded also serves as a done-once latch, so the handoff runs on a single frame
        // only.
        if (isIntroEnded && !isSceneLoaded)
        {
            isSceneLoaded = true;
            if (sceneLoader != null) sceneLoader.allowSceneActivation = true;
            introCanvas.gameObject.SetActive (false);
            Singleton<GameManager>.instance.SetGameState (GameState.GameTitle);
        }
    }
}
