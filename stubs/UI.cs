// Stand-in for UnityEngine.UI: Text, Image, Slider and Button, with the members that the scripts,
// PropertyBinder (by reflection, so as properties) and the host use. Nothing is drawn.
// Not Unity: only what this project's scripts and its host call.
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour {
        [System.Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour {
        [System.Serializable] public class SliderEvent : UnityEvent<float> { }
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>Clamped to minValue..maxValue; a change calls onValueChanged.</summary>
        public float value {
            get { return Mathf.Max(minValue, Mathf.Min(maxValue, current)); }
            set {
                float old = this.value;
                current = value;
                if (this.value != old) onValueChanged.Invoke(this.value);
            }
        }
    }
}
