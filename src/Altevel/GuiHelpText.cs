/*
 * Shows a message through both cached components, which Awake makes fully transparent; each
 * SetText replaces the text and restarts ShowCoroutine on both with the given visible and fade
 * times.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class GuiHelpText : AutocacheBehaviour<Image, Text>
    {
        protected virtual void Awake()
        {
            cachedComponent1.color = 
                cachedComponent1.color.SetA(0f);
            
            cachedComponent2.color = 
                cachedComponent2.color.SetA(0f);
        }

        public void SetText(string text, float visibleTime, float fadeTime)
        {
            cachedComponent2.text = text;
        
            // Cancels coroutines from an earlier SetText so only the new pair runs.
            StopAllCoroutines();
            StartCoroutine(cachedComponent1.ShowCoroutine(visibleTime, fadeTime));
            StartCoroutine(cachedComponent2.ShowCoroutine(visibleTime, fadeTime));
        }
    }
}
