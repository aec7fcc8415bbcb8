/*
 * Data holder that pairs a game's sprite with its store identifiers.
 */
using UnityEngine;

namespace Altevel
{
    public class UIGamePreview : MonoBehaviour
    {
        public Sprite GameSprite;
        public string BundleId;
        public string AppleId;
    }
}
