using UnityEngine;
namespace GameSystems
{
    /// <summary>Класс, позволяющий извне получить GUI</summary>
    public class GUIContainer : MonoBehaviour
    {
        /// <summary>
        /// Icon that bonus panels show for a timed pickup carrying this component.
        /// </summary>
        public Sprite IcoUI;
    }
}
