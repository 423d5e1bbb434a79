/*
 * Plays sounds and particles for capture events from ICharacterCaptorEvents. Sounds stay muted
 * until GameManager reports the Playing state, while capture particles play regardless.
 */
using ZenraNia;
using UnityEngine;

public class PlayClipOnCharacterCaptured : MonoBehaviour, ICharacterCaptorEvents
{
    public AudioClip onCharacterCapturedClip;
    public AudioClip onCharacterReleasedClip;

    public ParticleSystem onCharacterCapturedParticles;

    /// <summary>
    /// Starts false in Start and turns true on the first change to Playing; no code here sets it
    /// back to false.
    /// </summary>
    private bool allowSound;

    void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable) { }
    void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable) { }
    void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
    {
        // All three must hold: a clip is assigned, the game has reached Playing, and the caller
        // asked for sound.
        if (onCharacterCapturedClip != null && allowSound && playSound)
            GameManager.instance.soundKit.PlayClip(onCharacterCapturedClip);

        if(onCharacterCapturedParticles != null)
            onCharacterCapturedParticles.Play();
    }
    void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
    {
        if (onCharacterReleasedClip != null && allowSound && playSound)
            GameManager.instance.soundKit.PlayClip(onCharacterReleasedClip);
    }

    private void OnGameStateChanged()
    {
        GameState gameState = GameManager.instance.gameState;
        if(gameState == GameState.Playing)
        {
            this.allowSound = true;
        }
    }

    void Start()
    {
        this.allowSound = false;
        // Paired with the removal in OnDestroy so the handler is not left on GameManager.
        GameManager.instance.gameStateChanged += OnGameStateChanged;
    }

    void OnDestroy()
    {
        GameManager.instance.gameStateChanged -= OnGameStateChanged;
    }
}
