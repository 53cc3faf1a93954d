// Stand-in for UnityEngine.UI: Text, Image and Button keep what the scripts set and read; a
// Button's onClick runs its listeners when the host taps it.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public float colorMultiplier;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public ColorBlock colors;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<System.Action> listeners = new List<System.Action>();

            public void AddListener(System.Action listener) => listeners.Add(listener);

            public void Invoke()
            {
                foreach (System.Action listener in listeners.ToArray())
                    listener();
            }
        }

        /// <summary>
        /// Listeners added at run time are not copied, as in Unity.
        /// </summary>
        internal override Component CloneTo(GameObject owner)
        {
            var copy = (Button)base.CloneTo(owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }
}
