// Stand-in for UnityEngine.UI controls and UnityEngine.EventSystems basics: values and events, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's canvas, material, event-system and UI control classes as plain value
    /// holders. Setters store values and raise the controls' UnityEvents, and some also call
    /// Engine.Trace. Rendering, layout, raycasting and input routing do nothing.
    /// </summary>
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float planeDistance { get; set; } = 100f;
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas { get { Canvas c = this; foreach (Canvas p in GetComponentsInParent<Canvas>(true)) c = p; return c; } }
        /// <summary>
        /// Does nothing here, while Unity forces pending canvas layout and geometry updates.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public int fontSize { get; set; }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname);
    }
    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the shader and color here, so values set with SetFloat and the like are
        /// lost, while Unity's copy takes every property, texture and keyword of the source.
        /// </summary>
        public Material(Material source) { shader = source?.shader; color = source?.color ?? Color.white; }
        public void SetColor(string n, Color v) { m_Props[n] = v; }
        public Color GetColor(string n) => m_Props.TryGetValue(n, out object v) ? (Color)v : Color.white;
        public void SetFloat(string n, float v) { m_Props[n] = v; }
        public float GetFloat(string n) => m_Props.TryGetValue(n, out object v) ? (float)v : 0f;
        public void SetInt(string n, int v) { m_Props[n] = v; }
        public int GetInt(string n) => m_Props.TryGetValue(n, out object v) ? (int)v : 0;
        public void SetTexture(string n, Texture v) { m_Props[n] = v; }
        public Texture GetTexture(string n) => m_Props.TryGetValue(n, out object v) ? (Texture)v : null;
        public void SetVector(string n, Vector4 v) { m_Props[n] = v; }
        public void SetTextureOffset(string n, Vector2 v) { m_Props[n + "_ST_Offset"] = v; }
        public void SetTextureScale(string n, Vector2 v) { m_Props[n + "_ST_Scale"] = v; }
        public void SetColor(int id, Color v) { SetColor(Shader.NameOf(id), v); }
        public Color GetColor(int id) => GetColor(Shader.NameOf(id));
        public void SetFloat(int id, float v) { SetFloat(Shader.NameOf(id), v); }
        public float GetFloat(int id) => GetFloat(Shader.NameOf(id));
        public void SetTexture(int id, Texture v) { SetTexture(Shader.NameOf(id), v); }
        public void SetTextureOffset(int id, Vector2 v) { SetTextureOffset(Shader.NameOf(id), v); }
        public void SetTextureScale(int id, Vector2 v) { SetTextureScale(Shader.NameOf(id), v); }
        /// <summary>
        /// Always true here, while Unity returns whether the material's shader has that property.
        /// </summary>
        public bool HasProperty(string n) => true;
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }
    public sealed class Shader : Object
    {
        /// <summary>
        /// Never null here, while Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        static readonly List<string> s_Names = new List<string>();
        /// <summary>One id a property name, the same for every material, so the id and name overloads share a value.</summary>
        public static int PropertyToID(string name)
        {
            lock (s_Names)
            {
                int id = s_Names.IndexOf(name);
                if (id < 0) { id = s_Names.Count; s_Names.Add(name); }
                return id;
            }
        }
        internal static string NameOf(int id) { lock (s_Names) return id >= 0 && id < s_Names.Count ? s_Names[id] : "#" + id; }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
        public bool IsDestroyed() => this == null;
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public class BaseEventData
    {
        /// <summary>
        /// Ignores its argument, so currentInputModule stays null, while Unity takes the module
        /// from the given event system.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; }
        public object currentInputModule { get; }
        public GameObject selectedObject { get; set; }
        public bool used { get; private set; }
        public void Use() { used = true; }
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject rawPointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Vector2 scrollDelta { get; set; }
    }
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        public bool isValid => gameObject != null;
    }
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current { get { return s_Current != null ? s_Current : (s_Current = FindObjectOfType<EventSystem>()); } set { s_Current = value; } }
        public GameObject currentSelectedGameObject { get; private set; }
        public bool alreadySelecting => false;
        public int pixelDragThreshold { get; set; } = 10;
        public bool sendNavigationEvents { get; set; } = true;
        /// <summary>
        /// Only records the object here, while Unity also sends OnDeselect to the old selection and
        /// OnSelect to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
        /// <summary>
        /// Always false here, since nothing is raycast, while Unity reports whether the pointer is
        /// over an event-system object.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        /// <summary>
        /// Only empties the list here, while Unity fills it with the sorted hits of every
        /// raycaster.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
    }
    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers { get; set; } = new List<Entry>();
    }
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<ISubmitHandler> submitHandler => (h, d) => h.OnSubmit(d);
        /// <summary>
        /// Calls every matching component here, enabled or not, and a null target throws. Unity
        /// skips inactive or disabled components, returns false for a null target, and logs handler
        /// exceptions instead of passing them on.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool any = false;
            foreach (T h in target.GetComponents<T>()) { functor(h, eventData); any = true; }
            return any;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        public virtual Material materialForRendering => material;
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => (RectTransform)transform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public float preferredWidth => 0f;
        public float preferredHeight => 0f;
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Sets the color at once and keeps it here. Unity instead tweens the canvas renderer's
        /// color over the duration and leaves the color property unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { color = targetColor; }
    }
    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { if (m_Text != (value ?? "")) Engine.Trace(this, "text = " + value); m_Text = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; }
        public int resizeTextMaxSize { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public bool alignByGeometry { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        /// <summary>
        /// A rough estimate here, where Unity measures with the font. "ab\ncd" at size 14 gives 5 ×
        /// 14 × 0.5 = 35 wide and 14 × 1.2 × 2 = 33.6 high. Read through a Graphic reference, the
        /// hidden base members give 0.
        /// </summary>
        public new float preferredWidth => m_Text.Length * fontSize * 0.5f;
        public new float preferredHeight => fontSize * 1.2f * (1 + m_Text.Split('\n').Length - 1);
    }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return m_Override ?? sprite; } set { m_Override = value; } }
        Sprite m_Override;
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public int fillOrigin { get; set; }
        public bool fillClockwise { get; set; } = true;
        public bool fillCenter { get; set; } = true;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public bool preserveAspect { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
        public override Texture mainTexture => sprite == null ? null : sprite.texture;
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, selectedColor = Color.white, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f };
    }
    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }
    [Serializable]
    public struct Navigation
    {
        [Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
        public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
    }
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; }
        public Navigation navigation { get; set; } = Navigation.defaultNavigation;
        public Animator animator => GetComponent<Animator>();
        public virtual bool IsInteractable() => m_Interactable && isActiveAndEnabled;
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public static List<Selectable> allSelectablesArray => new List<Selectable>(FindObjectsOfType<Selectable>());
    }
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>A click as the event system would deliver it: only when active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
        public virtual void OnSubmit(BaseEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
    }
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool m_IsOn;
        ToggleGroup m_Group;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }
        public ToggleTransition toggleTransition { get; set; }
        public ToggleGroup group
        {
            get { return m_Group; }
            set { if (m_Group != null) m_Group.Unregister(this); m_Group = value; if (value != null) { value.Register(this); if (m_IsOn) value.NotifyToggleOn(this); } }
        }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.OnlyThis(this)) return;
            m_IsOn = value;
            Engine.Trace(this, "isOn = " + value);
            if (value && m_Group != null) m_Group.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(m_IsOn);
        }
        // A scene or prefab sets the group's field (m_Group); the toggle joins it when enabled, as Unity's does.
        void OnEnable() { if (m_Group != null) group = m_Group; }
        /// <summary>
        /// Toggles on any pointer button here, while Unity ignores clicks that are not the left
        /// button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
        public virtual void OnSubmit(BaseEventData eventData) { if (IsInteractable()) isOn = !isOn; }
    }
    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        internal void Register(Toggle t) { if (!m_Toggles.Contains(t)) m_Toggles.Add(t); }
        public void RegisterToggle(Toggle t) { Register(t); }
        internal void Unregister(Toggle t) { m_Toggles.Remove(t); }
        public void UnregisterToggle(Toggle t) { Unregister(t); }
        internal bool OnlyThis(Toggle t) { foreach (Toggle o in m_Toggles) if (o != t && o.isOn) return false; return true; }
        public void NotifyToggleOn(Toggle toggle) { NotifyToggleOn(toggle, true); }
        public void NotifyToggleOn(Toggle toggle, bool sendCallback)
        {
            foreach (Toggle o in m_Toggles.ToArray()) if (o != toggle && o.isOn) { if (sendCallback) { bool a = allowSwitchOff; allowSwitchOff = true; o.isOn = false; allowSwitchOff = a; } else o.SetIsOnWithoutNotify(false); }
        }
        public bool AnyTogglesOn() { foreach (Toggle o in m_Toggles) if (o.isOn) return true; return false; }
        public IEnumerable<Toggle> ActiveToggles() { foreach (Toggle o in m_Toggles) if (o.isOn) yield return o; }
        public void SetAllTogglesOff() { SetAllTogglesOff(true); }
        public void SetAllTogglesOff(bool sendCallback) { bool a = allowSwitchOff; allowSwitchOff = true; foreach (Toggle o in m_Toggles.ToArray()) if (sendCallback) o.isOn = false; else o.SetIsOnWithoutNotify(false); allowSwitchOff = a; }
    }
    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_Value, m_Min, m_Max = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public Direction direction { get; set; }
        public bool wholeNumbers { get; set; }
        public float minValue { get { return m_Min; } set { m_Min = value; Set(m_Value, true); } }
        public float maxValue { get { return m_Max; } set { m_Max = value; Set(m_Value, true); } }
        public virtual float value { get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
        public float normalizedValue
        {
            get { return Mathf.Approximately(m_Min, m_Max) ? 0f : Mathf.InverseLerp(m_Min, m_Max, value); }
            set { this.value = Mathf.Lerp(m_Min, m_Max, value); }
        }
        public void SetValueWithoutNotify(float input) { Set(input, false); }
        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max));
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            Engine.Trace(this, "value = " + v.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (notify) onValueChanged.Invoke(v);
        }
    }
    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float m_Value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float size { get; set; } = 0.2f;
        public int numberOfSteps { get; set; }
        /// <summary>
        /// numberOfSteps never rounds the value here, while Unity's getter snaps it to steps when
        /// there are more than one.
        /// </summary>
        public float value { get { return m_Value; } set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
        public void SetValueWithoutNotify(float input) { m_Value = Mathf.Clamp01(input); }
    }
    public class InputField : Selectable, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        string m_Text = "";
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        [Obsolete] public OnChangeEvent onValueChange => onValueChanged;
        public OnValidateInput onValidateInput { get; set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public InputType inputType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public LineType lineType { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public bool readOnly { get; set; }
        public bool shouldHideMobileInput { get; set; }
        public bool isFocused { get; private set; }
        public int caretPosition { get; set; }
        public char asteriskChar { get; set; } = '*';
        public bool multiLine => lineType != LineType.SingleLine;
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                // Only characterLimit is applied here. Unity's setter also strips newlines and
                // tabs in single-line mode and runs onValidateInput or characterValidation over
                // each character.
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                Engine.Trace(this, "text = " + v);
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// Skips characterLimit here, while Unity applies it just as the text setter does.
        /// </summary>
        public void SetTextWithoutNotify(string input) { m_Text = input ?? ""; if (textComponent != null) textComponent.text = m_Text; }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { if (isFocused) { isFocused = false; onEndEdit.Invoke(m_Text); } }
        public void ForceLabelUpdate() { }
        public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }
        /// <summary>
        /// Fires onEndEdit even when the field is unfocused or not interactable. Unity only
        /// schedules activation of an unfocused, interactable field here.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) { onEndEdit.Invoke(m_Text); }
    }
    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable] public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public class OptionDataList { public List<OptionData> options { get; set; } = new List<OptionData>(); }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int m_Value;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public RectTransform template { get; set; }
        public int value { get { return m_Value; } set { Set(value, true); } }
        public void SetValueWithoutNotify(int input) { Set(input, false); }
        void Set(int v, bool notify)
        {
            v = Mathf.Clamp(v, 0, Math.Max(0, options.Count - 1));
            if (v == m_Value) return;
            m_Value = v; RefreshShownValue();
            if (notify) onValueChanged.Invoke(v);
        }
        public void AddOptions(List<string> o) { foreach (string s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { foreach (Sprite s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = m_Value < options.Count ? options[m_Value].text : ""; }
        /// <summary>
        /// Show, Hide and OnPointerClick do nothing here, while Unity builds, shows and destroys
        /// the option list.
        /// </summary>
        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IInitializePotentialDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 m_Normalized = new Vector2(0f, 1f);
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        /// <summary>
        /// A stored value with no link to content here. Unity derives it from the content and
        /// viewport bounds and moves the content when it is set, and the drag and scroll handlers
        /// below are empty.
        /// </summary>
        public Vector2 normalizedPosition { get { return m_Normalized; } set { if (m_Normalized == value) return; m_Normalized = value; onValueChanged.Invoke(value); } }
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { normalizedPosition = new Vector2(value, m_Normalized.y); } }
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { normalizedPosition = new Vector2(m_Normalized.x, value); } }
        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }
    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }
    public class RectMask2D : UIBehaviour { }
    public class GraphicRaycaster : UIBehaviour { public bool ignoreReversedGraphics { get; set; } = true; }
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        public ScreenMatchMode screenMatchMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
    }
    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect { public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f); public Vector2 effectDistance { get; set; } = new Vector2(1, -1); public bool useGraphicAlpha { get; set; } = true; }
    public class Outline : Shadow { }
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        public void SetLayoutHorizontal() { }
        public void SetLayoutVertical() { }
    }
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1;
        public float minHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
        public float flexibleWidth { get; set; } = -1;
        public float flexibleHeight { get; set; } = -1;
    }
    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;
    }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Neither method rebuilds anything here, while Unity recalculates or queues the layout
        /// under the given transform.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
    public static class LayoutUtility
    {
        /// <summary>
        /// Only a Text counts here, otherwise sizeDelta is used. Unity takes the highest-priority
        /// preferred size among all the object's layout elements.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect) { Text t = rect.GetComponent<Text>(); return t != null ? t.preferredWidth : rect.sizeDelta.x; }
        public static float GetPreferredHeight(RectTransform rect) { Text t = rect.GetComponent<Text>(); return t != null ? t.preferredHeight : rect.sizeDelta.y; }
    }
}

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, Social = 9, Search = 10 }
}
