// Stands in for the Unity engine's uGUI (UnityEngine.UI graphics and Button, Canvas, CanvasGroup), written for this project.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Interactable, and every CanvasGroup up the parents allows interaction.</summary>
        bool IsInteractable()
        {
            if (!interactable) return false;
            // Every group up to the root counts here, while Unity stops climbing at a group that
            // has ignoreParentGroups set.
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                }
            }
            return true;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!enabled || !gameObject.activeInHierarchy || !IsInteractable()) return;
            onClick.Invoke();
        }
    }
}
