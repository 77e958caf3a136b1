// Plain stand-in for Unity's UI: the widgets' state only (a person sees it through the host's `show`).
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Looks up the Image on the same object, while Unity's image is the targetGraphic cast to
        /// Image.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable { }

    public class Scrollbar : Selectable
    {
        private float v;
        public float value { get { return v; } set { v = Math.Clamp(value, 0f, 1f); } }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, IntegerNumber }

        internal static InputField focused;
        public string text = "";
        public ContentType contentType;

        public bool isFocused { get { return focused == this; } }
        public void Select() { focused = this; }
    }
}
