using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// An inspector "On Click ()" entry of a prefab's button (or of another UnityEvent field of a prefab's
    /// component): a method without arguments on an object of the same prefab. Instantiate copies it with the
    /// target remapped to the copy; Awake adds the call.
    /// </summary>
    public class OnClick : MonoBehaviour
    {
        public Component Target;
        public string Method;
        public Component Source;
        public string Event;

        public static void Add(Button button, Component target, string method)
        {
            var entry = button.gameObject.AddComponent<OnClick>();
            entry.Target = target;
            entry.Method = method;
        }

        /// <summary>An entry of the UnityEvent field named eventField of source.</summary>
        public static void Add(Component source, string eventField, Component target, string method)
        {
            var entry = source.gameObject.AddComponent<OnClick>();
            entry.Source = source;
            entry.Event = eventField;
            entry.Target = target;
            entry.Method = method;
        }

        private void Awake()
        {
            var method = this.Target.GetType().GetMethod(this.Method, Type.EmptyTypes);
            var unityEvent = this.Source != null ? (UnityEvent)this.Source.GetType().GetField(this.Event).GetValue(this.Source) : this.GetComponent<Button>().onClick;
            unityEvent.AddListener(() => method.Invoke(this.Target, null));
        }
    }
}
