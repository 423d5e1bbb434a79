/*
 * Dispenses bills from a stack, one per tap. Start hides every bill under billGroup. Each tap
 * takes the last child, resets and shows it, then tweens it out of the slot and hands it back to
 * physics. Further taps are ignored until OnBillRemoved clears isBusy, so only one bill is out at
 * a time. UpdateView shows the empty-machine view once billGroup has no children left.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using ZenraNia;

public class ATM : MonoBehaviour, IFeedbackAction
{
    #region properties
    public Transform billGroup;
    public GameObject emptyATMView;
    /// <summary>
    /// Set when a bill is dispensed; only OnBillRemoved clears it.
    /// </summary>
    bool isBusy = false;
    #endregion

    #region interface

    void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
    {
        if(billGroup.childCount > 0 && !isBusy)
        {
            isBusy = true;
            GameManager.I.soundKit.PlayClip(SceneSound.I.atmOnTap, SoundKitChannel.SFX_CHANNEL);
            EffectsController.I.ShowTapParticles(eventData.position);

            // The last child is taken first, so a stack of three dispenses index 2, then 1, then
            // 0, as each bill leaves the group.
            Interactable bill = billGroup.GetChild(billGroup.childCount - 1).GetComponent<Interactable>();

            bill.transform.localScale = Vector3.one;
            bill.transform.localPosition = Vector3.zero;
            bill.transform.localRotation = Quaternion.identity;
            bill.view.transform.localRotation = Quaternion.Euler(45, 0, 0);

            // Kinematic while tweening so physics does not fight the movement; the completion
            // callback turns kinematic off after the 0.2 s delay plus the 0.3 s move.
            bill.GetComponent<Rigidbody>().isKinematic = true;
            bill.GetComponent<Rigidbody>().useGravity = false;
            bill.gameObject.SetActive(true);
            bill.SetBusy(true);
            bill.gameObject.GetComponent<ATM_Money>().isOnAtm = true;

            bill.transform.DOLocalMove(new Vector3(0f, -0.26f, -0.26f), 0.3f).SetDelay(0.2f).OnComplete(() =>
            {
                bill.GetComponent<Rigidbody>().isKinematic = false;
                bill.SetBusy(false);
            });

            // The dispensed bill is still a child of billGroup at this point, so the count here
            // includes it.
            UpdateView();
        }
    }
    #endregion

    #region functions
    public void UpdateView()
    {
        if(billGroup.childCount == 0)
        {
            emptyATMView.SetActive(true);
        }
        else
        {
            emptyATMView.SetActive(false);
        }
    }

    public void OnBillRemoved()
    {
        isBusy = false;
    }
    #endregion

    #region mono
    void Start()
    {
        for(int i = 0; i < billGroup.childCount; i++)
        {
            billGroup.GetChild(i).gameObject.SetActive(false);
        }

        UpdateView();
    }
    #endregion

}
