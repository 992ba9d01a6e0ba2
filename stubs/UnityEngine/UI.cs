// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems.UIBehaviour, UnityEngine.Events): holders of
// what code sets, with no layout or drawing. A Button's onClick runs its listeners when the host presses it; an
// InputField's onEndEdit when the host ends an edit.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public virtual void SetMaterialDirty() { }

        public virtual void SetVerticesDirty() { }

        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        public string text { get; set; } = string.Empty;
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value { get { return valueState; } set { Set(value, true); } }
        private float valueState;

        /// <summary>
        /// Invokes onValueChanged on every set, even when the clamped value is unchanged; Unity's
        /// Scrollbar returns without a callback then.
        /// </summary>
        private void Set(float input, bool sendCallback)
        {
            valueState = Mathf.Clamp01(input);
            if (sendCallback) onValueChanged.Invoke(valueState);
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value { get { return valueState; } set { Set(value, true); } }
        private float valueState;

        /// <summary>
        /// Likewise invokes on every set, while Unity's Slider returns early when the clamped value
        /// is unchanged and also rounds when wholeNumbers is set, which this stub lacks.
        /// </summary>
        private void Set(float input, bool sendCallback)
        {
            valueState = Mathf.Clamp(input, minValue, maxValue);
            if (sendCallback) onValueChanged.Invoke(valueState);
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get { return isOnState; } set { Set(value, true); } }
        private bool isOnState;

        private void Set(bool value, bool sendCallback)
        {
            if (isOnState == value) return;
            isOnState = value;
            if (sendCallback) onValueChanged.Invoke(value);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    public class VertexHelper
    {
        public int currentVertCount { get; private set; }

        /// <summary>
        /// Only counts; Unity's VertexHelper stores each vertex's position, colour and uv.
        /// </summary>
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) => currentVertCount++;

        public void Clear() => currentVertCount = 0;
    }
}
