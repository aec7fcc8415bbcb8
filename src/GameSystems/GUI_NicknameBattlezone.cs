/*
 * Shows the player's nickname in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    /// <summary>отвечает за отображение никнейма</summary>
    public class GUI_NicknameBattlezone : MonoBehaviour
    {
        private Text nicknameTextField;
        private PlayerComponent player;

        protected virtual void Awake()
        {
            nicknameTextField = GetComponent<Text>();
            player = FindObjectOfType<PlayerComponent>();
        }

        /// <summary>
        /// References are resolved in Awake and the nickname is read in Start, after every Awake in
        /// the loaded scene has run.
        /// </summary>
        protected virtual void Start()
        {
            this.nicknameTextField.text = player.Nickname;    
        }

    }
}
