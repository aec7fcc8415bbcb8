using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// An inspector "On Click ()" entry of a prefab's button (or of another UnityEvent field of a prefab's
    /// component): a method on an object of the same prefab, without an argument or with one (a string or bool
    /// value, or an object). Instantiate copies it with the target remapped to the copy; Awake adds the call.
    /// </summary>
    public class OnClick : MonoBehaviour
    {
        public Component Target;
        public string Method;
        public Component Source;
        public string Event;
        public string Argument;
        public Object ObjectArgument;

        public static OnClick Add(Button button, Component target, string method)
        {
            var entry = button.gameObject.AddComponent<OnClick>();
            entry.Target = target;
            entry.Method = method;
            return entry;
        }

        public static void Add(Button button, Component target, string method, string argument)
        {
            Add(button, target, method).Argument = argument;
        }

        public static void Add(Button button, Component target, string method, Object argument)
        {
            Add(button, target, method).ObjectArgument = argument;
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
            var unityEvent = this.Source != null ? (UnityEvent)this.Source.GetType().GetField(this.Event).GetValue(this.Source) : this.GetComponent<Button>().onClick;
            if (this.ObjectArgument != null)
            {
                var method = this.Target.GetType().GetMethod(this.Method, new[] { this.ObjectArgument.GetType() });
                unityEvent.AddListener(() => method.Invoke(this.Target, new object[] { this.ObjectArgument }));
            }
            else if (this.Argument != null)
            {
                var method = this.Target.GetType().GetMethods().First(m => m.Name == this.Method && m.GetParameters().Length == 1);
                var value = Convert.ChangeType(this.Argument, method.GetParameters()[0].ParameterType);
                unityEvent.AddListener(() => method.Invoke(this.Target, new[] { value }));
            }
            else
            {
                var method = this.Target.GetType().GetMethod(this.Method, Type.EmptyTypes);
                unityEvent.AddListener(() => method.Invoke(this.Target, null));
            }
        }
    }
}
