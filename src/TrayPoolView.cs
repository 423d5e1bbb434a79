/*
 * Shows one tray model for each item in the InteractablesPool on the same GameObject, updating
 * whenever an item is added or removed. Newly shown trays drop into a stacked position.
 */
using UnityEngine;
using DG.Tweening;

public class TrayPoolView : MonoBehaviour, IPoolReaction {
    
    public GameObject[] trayViews;

    private InteractablesPool pool;

    #region IPOOLREACTION

    void IPoolReaction.OnInteractableAddedToPool(Interactable interactable)
    {
        UpdateView();
    }

    void IPoolReaction.OnInteractableRemovedFromPool(Interactable interactable)
    {
        UpdateView();
    }

    #endregion

    private void UpdateView()
    {

        // Views are filled in index order. With 2 items and 4 views, indices 0 and 1 are active
        // and 2 and 3 are hidden.
        for(int i = 0; i < trayViews.Length; i++) {

            bool oldActiveState = trayViews[i].activeInHierarchy;
            
            bool newActiveState = (pool.GetPoolChildCount() > i);

            trayViews[i].SetActive(newActiveState);
            if (newActiveState && !oldActiveState)
            {
                // Only a view that has just become active is moved. Vector3.up places it at local
                // (0, 1, 0), and it then bounces down to y = 0.06 × index over 0.3 seconds, so the
                // trays stack.
                trayViews[i].transform.localPosition = Vector3.up;
                trayViews[i].transform.DOLocalMoveY(0.06f * i, 0.3f).SetEase(Ease.OutBounce);
            }
        }

    }

#region MONOBEHAVIOUR
    private void Awake()
    {
        // UpdateView reads this pool, so the pool must be found here before any add or remove
        // event arrives.
        pool = GetComponent<InteractablesPool>();
    }
#endregion

}
