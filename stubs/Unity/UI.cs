// Stand-in for the Unity engine's UI, navigation and event types (not rebuilt here): graphics with
// a colour, text, image, button and slider; the navmesh agent; UnityEvent.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour { }

    /// <summary>Keeps value within its minimum 0 and maxValue, also when maxValue changes.</summary>
    public class Slider : Behaviour
    {
        float max = 1, current;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Math.Min(Math.Max(value, 0), max); }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
