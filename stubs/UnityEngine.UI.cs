// Stand-in for the Unity engine's UI and events (namespaces UnityEngine.UI and UnityEngine.Events):
// labels, images and buttons keep their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class Text : UIBehaviour
    {
        public string text = "";
    }

    public class Image : UIBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
