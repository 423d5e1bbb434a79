/*
 * Shows paperView while the InteractablesPool on the same GameObject holds at least one item and
 * hides it when the pool is empty, re-checking on each add or remove.
 */
using ZenraNia;
using UnityEngine;

public class PaperPoolView : MonoBehaviour, IPoolReaction
{

    public GameObject paperView;

    private InteractablesPool pool;

    void IPoolReaction.OnInteractableAddedToPool(Interactable interactable)
    {
        UpdateView();
    }

    void IPoolReaction.OnInteractableRemovedFromPool(Interactable interactable)
    {
        UpdateView();
    }

    void UpdateView()
    {
        paperView.SetActive(pool.GetPoolChildCount() > 0);
    }

    void Awake()
    {
        pool = GetComponent<InteractablesPool>();
    }

}
