// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): the slider and the
// button that the game's scenes use. Not Unity's code; see README.md.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue = 0;
        public float maxValue = 1;

        // Kept within minValue..maxValue, as Unity's slider does.
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }

    // Its click runs what the scene wired to onClick.
    public class Button : MonoBehaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
