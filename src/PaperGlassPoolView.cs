/*
 * Shows the item count of the InteractablesPool on the same GameObject as a row of glass views,
 * refreshing on each add or remove. The first time an item named Glass_Paper leaves the pool while
 * the tutorial source is idle, it plays the YindaoShuibei clip once per instance.
 */
using ZenraNia;
using UnityEngine;

public class PaperGlassPoolView : MonoBehaviour, IPoolReaction
{
    private bool isWaterDispenserGuidePlayed;
    public AudioClip audioClip;
    public GameObject[] paperGlassViews;

    private InteractablesPool pool;

    public void UpdateView(int bottleDelta = 0)
    {
        int bottles = pool.GetPoolChildCount();
        // Shows the first N views for N pooled children: with 2 children and 4 views, indexes 0
        // and 1 are active and 2 and 3 are hidden.
        for (int i = 0; i < paperGlassViews.Length; i++)
        {
            paperGlassViews[i].SetActive(bottles > i);
        }
     
        
    }
    

    void IPoolReaction.OnInteractableAddedToPool(Interactable interactable)
    {
       
        UpdateView();
    }

    void IPoolReaction.OnInteractableRemovedFromPool(Interactable interactable)
    {
        if (interactable.name== "Glass_Paper")
        {

            if (!isWaterDispenserGuidePlayed && !Singleton<GameManager>.instance.soundKit.TorturialAudio.isPlaying)
            {
                if (Singleton<SceneSound>.instance.YindaoShuibei)
                {
                    
                    Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<SceneSound>.instance.YindaoShuibei, Singleton<GameManager>.instance.soundKit.TorturialAudio);
                    
                }
                Debug.LogError("AudioPlay-YinShuiJi");
                // The flag is set even when the clip is unassigned, so the guide is not retried
                // later.
                isWaterDispenserGuidePlayed = true;
            }
            
        }
        UpdateView();
    }

    void Awake()
    {
        pool = GetComponent<InteractablesPool>();
    }

}
