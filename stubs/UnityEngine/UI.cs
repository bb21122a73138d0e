// Stand-in for UnityEngine's UI: Graphic, Image, Text, Selectable, Button, Toggle and CanvasGroup.
// Each describes itself for Engine.Render().
using System.Globalization;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;

        internal override string Describe()
        {
            return "CanvasGroup alpha=" + UI.Graphic.Format(alpha);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        // Numbers in the render: up to two decimals, invariant culture.
        internal static string Format(float f)
        {
            return f.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        internal override string Describe()
        {
            return "Image sprite=" + (sprite ? sprite.name : "none") + " alpha=" + Format(color.a)
                + (enabled ? " enabled" : " disabled");
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";

        internal override string Describe()
        {
            return "Text \"" + text + "\"";
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        // Interactable, enabled, and no CanvasGroup above it turns interaction off.
        internal bool Usable()
        {
            if (!interactable || !isActiveAndEnabled)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Usable())
            {
                onClick.Invoke();
            }
        }

        internal override string Describe()
        {
            return interactable ? "Button interactable" : "Button not interactable";
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn = true;

        // A click flips the toggle.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Usable())
            {
                isOn = !isOn;
            }
        }
    }
}
