/*
 * Keeps the Animator bool isOn on this object equal to the Toggle's isOn, updating it on every
 * value change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ToggleStateAnimator : MonoBehaviour
    {
        private Animator animator;

        private void Awake()
        {
            var toggle = GetComponent<Toggle>();
            animator = GetComponent<Animator>();

            toggle.onValueChanged.AddListener(OnToggleValueChanged);

            // Only an on toggle is written at start; an off toggle leaves the parameter at the
            // Animator's default.
            if (toggle.isOn)
            {
                animator.SetBool("isOn", true);
            }
        }

        private void OnToggleValueChanged(bool newValue)
        {
            animator.SetBool("isOn", newValue);
        }
    }
}
