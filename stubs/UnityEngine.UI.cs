// Stand-in for Unity's scene manager, events, UI and event system: plain objects that hold what the game's
// panels set and read; nothing is drawn. A scene is built by a hook that the start sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The start's hook that builds the objects of the scene of that name.</summary>
        public static Action<string> sceneBuilder;
        private static string active = "", pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void Reset() => active = pending = "";

        internal static void EndOfFrame()
        {
            if (string.IsNullOrEmpty(pending)) return;
            active = pending;
            pending = null;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent is null && !g.kept).ToList()) Object.Destroy(g);
            int first = GameObject.all.Count;
            Engine.loading = true;
            try { sceneBuilder?.Invoke(active); }
            finally { Engine.loading = false; }
            foreach (GameObject g in GameObject.all.Skip(first).Where(g => g.transform.parent is null && g.activeSelf).ToList()) Engine.Activate(g, true);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; set; }
    }

    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public void SetVerticesDirty() { }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class HorizontalLayoutGroup : Behaviour { }

    /// <summary>No inertia: the velocity stays as set. The content follows the normalized position.</summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public Vector2 velocity;
        private float position;

        public float horizontalNormalizedPosition
        {
            get => position;
            set
            {
                position = value;
                float overflow = content.sizeDelta.x - ((RectTransform)transform).sizeDelta.x;
                content.anchoredPosition = new Vector2(-value * overflow, content.anchoredPosition.y);
            }
        }
    }
}
