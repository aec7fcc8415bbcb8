using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// An inspector "On Click ()" entry of a prefab's button: a method without arguments on an object of
    /// the same prefab. Instantiate copies it with the target remapped to the copy; Awake adds the call.
    /// </summary>
    public class OnClick : MonoBehaviour
    {
        public Component Target;
        public string Method;

        public static void Add(Button button, Component target, string method)
        {
            var entry = button.gameObject.AddComponent<OnClick>();
            entry.Target = target;
            entry.Method = method;
        }

        private void Awake()
        {
            var method = this.Target.GetType().GetMethod(this.Method, Type.EmptyTypes);
            this.GetComponent<Button>().onClick.AddListener(() => method.Invoke(this.Target, null));
        }
    }
}
