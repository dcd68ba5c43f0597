// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events, Canvas, CanvasGroup). Nothing is
// drawn: the player reads these components and prints them as text.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Holds the listeners added at run time only.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        static Material s_DefaultMaterial;
        [SerializeField] Color m_Color = new Color(1, 1, 1, 1);
        [SerializeField] Material m_Material;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>The shared default UI material until one is set.</summary>
        public virtual Material material
        {
            get { return m_Material ?? (s_DefaultMaterial ?? (s_DefaultMaterial = new Material(Shader.Find("UI/Default")))); }
            set { m_Material = value; }
        }
        public virtual Texture mainTexture { get { return null; } }
        /// <summary>
        /// These do nothing here; in Unity they mark the graphic for a mesh or layout rebuild.
        /// </summary>
        public virtual void SetVerticesDirty() { }
        public virtual void SetLayoutDirty() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value) return;
                m_Text = value ?? "";
                SetVerticesDirty();
            }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Clamped to 0..1; a change calls the listeners.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // The range is fixed at 0 to 1; Unity's Slider clamps to its minValue and
                // maxValue, which default to 0 and 1, and can round to whole numbers.
                float v = value < 0 ? 0 : value > 1 ? 1 : value;
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class LayoutElement : MonoBehaviour
    {
        public float preferredHeight;
    }

    /// <summary>While enabled, lays its active children out in one centred row of cells.</summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;

        void Update()
        {
            var cells = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf) cells.Add(transform.GetChild(i));
            }
            float step = cellSize.x + spacing.x;
            for (int i = 0; i < cells.Count; i++)
            {
                // Only x is set, so cellSize.y and spacing.y have no effect; Unity's
                // GridLayoutGroup fills rows and columns from a start corner instead.
                cells[i].localPosition = new Vector3((i - (cells.Count - 1) / 2f) * step, 0, 0);
            }
        }
    }
}

// The game imports these namespaces but calls nothing in them.
namespace UnityEngine.EventSystems { static class NamespaceMarker { } }
namespace UnityEngine.SceneManagement { static class NamespaceMarker { } }
namespace UnityEngine.Sprites { static class NamespaceMarker { } }
