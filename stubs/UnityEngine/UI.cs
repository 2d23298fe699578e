// Stand-in for the Unity engine (not Unity's code): UI components that hold what they show, click events, and a click call.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall { public Object target; public string method; }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        List<Action> runtime;
        public void AddListener(Action a) => (runtime ??= new List<Action>()).Add(a);
        public void AddPersistentListener(Object target, string method) => persistentCalls.Add(new PersistentCall { target = target, method = method });
        public void Invoke()
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var c in persistentCalls.ToArray())
                if (c.target) c.target.GetType().GetMethod(c.method, f, Type.EmptyTypes).Invoke(c.target, null);
            if (runtime != null) foreach (var a in runtime.ToArray()) a();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; public Color color = Color.white; }
    public class Scrollbar : MonoBehaviour { public float value, size = 1; }
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        /// <summary>
        /// This stub calls onClick on every click with no checks, unlike Unity's Button, which
        /// first requires a left-button click and an active, interactable button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour { public string text = ""; }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        // Delivers a click to each enabled IPointerClickHandler on an active UI object.
        public static void Click(GameObject ui)
        {
            if (!ui.activeInHierarchy) return;
            var e = new PointerEventData();
            foreach (var h in ui.GetComponents<IPointerClickHandler>())
                if (!(h is Behaviour b) || b.enabled) h.OnPointerClick(e);
        }
    }
}
