// A stand-in for the Unity engine's UI and event system: controls keep what is set, and nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>The alpha the last CrossFadeAlpha aims at, and whether that fade runs while time is frozen.</summary>
        public float targetAlpha { get; private set; } = 1;
        public bool fadeIgnoresTimeScale { get; private set; }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            targetAlpha = alpha;
            fadeIgnoresTimeScale = ignoreTimeScale;
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour
    {
    }

    public class Button : Selectable
    {
        // Listeners added at run time are not copied by Instantiate.
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);
            public void RemoveAllListeners() => listeners.Clear();

            public void Invoke()
            {
                foreach (Action call in listeners.ToList())
                {
                    call();
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class Dropdown : Selectable
    {
        public int value { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        /// <summary>The enabled EventSystem on an active object.</summary>
        public static EventSystem current => Object.FindObjectsOfType<EventSystem>().FirstOrDefault(e => e.enabled);

        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
