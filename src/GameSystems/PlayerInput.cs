/*
 * Turns cross-platform input axes into player movement, aiming and firing each frame. Movement
 * comes from the Horizontal/Vertical axes, optionally inverted. Aiming comes from the fire axes
 * unless AutoTarget is set, in which case another component turns the ship. Firing follows the
 * JoystickFire axis.
 */
using UnityEngine;

namespace Altevel
{
    public class PlayerInput : MonoBehaviour
    {
        public bool AutoTarget;
        Player player;
        float rotationZ;
        /// <summary>
        /// Either 1 or -1. It multiplies both movement axes.
        /// </summary>
        int invertationDirection = 1;

        public bool IsInputInverted
        {
            // True after an odd number of InvertInput calls since Awake.
            get { return invertationDirection < 0; }
        }

        protected virtual void Awake()
        {
            player = GetComponent<Player>();
            invertationDirection = 1;
        }

        protected virtual void Update()
        {
            UpdateMovement();
            UpdateJoysticks();
        }

        void UpdateMovement()
        {
            float horizontalAxis = CrossPlatformInputManager.GetAxis("Horizontal");
            float verticalAxis = CrossPlatformInputManager.GetAxis("Vertical");

            horizontalAxis *= invertationDirection;
            verticalAxis *= invertationDirection;
            
            // When both axes are near zero, the player stops at once.
            if (!Mathf.Approximately(horizontalAxis, 0.0f) || !Mathf.Approximately(verticalAxis, 0.0f))
            {
                // Normalizing keeps the speed constant in any direction. Input (0.3, 0.4) becomes
                // (0.6, 0.8), times Speed.Amount.
                Vector2 direction = new Vector2(horizontalAxis, verticalAxis).normalized;

                player.Body.velocity = direction*player.Speed.Amount;
            }
            else
            {
                player.Body.velocity = Vector2.zero;
            }
        }

        void UpdateJoysticks()
        {
            if (!AutoTarget)
            {
                // Both fire axes are negated before SetView, and the inversion flag is not applied
                // to them.
                float horizontalAxis = -CrossPlatformInputManager.GetAxis("HorizontalFire");
                float verticalAxis = -CrossPlatformInputManager.GetAxis("VerticalFire");
                player.SetView(horizontalAxis, verticalAxis);
            }

            float jostickFireAxis = CrossPlatformInputManager.GetAxis("JoystickFire");
            // Firing lasts while the axis is above 0.01. The fire joystick sets it to 1 on press
            // and 0 on release.
            player.IsWeaponFiring = ((Mathf.Abs(jostickFireAxis)) > 0.01f) ? true : false;

        }

        void UpdateMouse()
        {
            var inputPosition = Input.mousePosition;
            Vector3 input = Camera.main.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, transform.position.z));
            input.Set(input.x, input.y, 0);

            if (!AutoTarget)
            {
                var position = transform.position;
                Vector3 inputToShip = position - input;
                player.SetView(inputToShip.x, inputToShip.y);
            }
            player.IsWeaponFiring = Input.GetMouseButton(0);
        }

        void InputWeaponSwitch()
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
                player.SetWeapon(TypeOfWeapon._WeaponGun);
            if (Input.GetKeyDown(KeyCode.Alpha2))
                player.SetWeapon(TypeOfWeapon._WeaponMachinegun);
            if (Input.GetKeyDown(KeyCode.Alpha3))
                player.SetWeapon(TypeOfWeapon._WeaponBazooka);
            if (Input.GetKeyDown(KeyCode.Alpha4))
                player.SetWeapon(TypeOfWeapon._WeaponRifle);
            if (Input.GetKeyDown(KeyCode.Alpha5))
                player.SetWeapon(TypeOfWeapon._WeaponShotgun);
        }

        public void InvertInput()
        {
            // Flips the sign each call, so two calls restore normal input.
            invertationDirection *= -1;
        }
    }
}
