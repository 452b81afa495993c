// Stand-in for Unity's sprites, animator, UI image, TextMesh Pro text and UI pointer events:
// they keep their values and write one line when an animation state plays or a parameter is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public string state { get; private set; } = "";

        public void Play(string stateName)
        {
            if (stateName != state)
            {
                state = stateName;
                Engine.Print(gameObject.name + " plays " + stateName);
            }
        }

        /// <summary>0 is the current state, which starts again.</summary>
        public void Play(int stateNameHash) => Engine.Print(gameObject.name + " plays " + state + " again");

        public void SetBool(string parameter, bool value) => Set(parameter, value);
        public void SetInteger(string parameter, int value) => Set(parameter, value);
        public void SetTrigger(string parameter) => Engine.Print(gameObject.name + " trigger " + parameter);
        public void ResetTrigger(string parameter) => parameters.Remove(parameter);
        public bool GetBool(string parameter) => parameters.TryGetValue(parameter, out object v) && (bool)v;

        void Set(string parameter, object value)
        {
            if (!parameters.TryGetValue(parameter, out object old) || !old.Equals(value))
            {
                parameters[parameter] = value;
                Engine.Print(gameObject.name + " sets " + parameter + " = " + value);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    /// <summary>The host's event system calls these on the UI object under the pointer.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }
}
