using UnityEngine;
using UnityEngine.EventSystems;

namespace Altevel
{
    /// <summary>
    /// On-screen stick that feeds virtual axes to CrossPlatformInputManager.
    /// </summary>
    public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public event TypedEventHandler<Joystick> PointerDown;
        public enum AxisOption
        {
            // Options for which axes to use
            Both, // Use both
            OnlyHorizontal, // Only horizontal
            OnlyVertical // Only vertical
        }

        [HideInInspector]
        public bool AutoTarget;
        public int MovementRange = 100;
        public AxisOption axesToUse = AxisOption.Both; // The options for the axes that the still will use
        public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
        public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
        public string actionAxisName = "JoystickFire";
        /// <summary>
        /// Screen-space rest position; drag positions are compared against it in pixels.
        /// </summary>
        Vector3 m_StartPos;
        bool m_UseX; // Toggle for using the x axis
        bool m_UseY; // Toggle for using the Y axis
        CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
        CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input
        CrossPlatformInputManager.VirtualAxis m_ActionVirtualAxis;

        public void Start()
        {
            m_StartPos = transform.position;
        }

        void OnEnable()
        {
            CreateVirtualAxes();
        }

        void UpdateVirtualAxes(Vector3 value)
        {
            // The offset is measured from the rest point to the input and divided by
            // MovementRange, so a full drag maps to about -1..1.
            var delta = m_StartPos - value;
            delta.y = -delta.y;
            delta /= MovementRange;
            if (m_UseX)
            {
                // x is negated back so dragging right gives a positive horizontal value.
                m_HorizontalVirtualAxis.Update(-delta.x);
            }

            if (m_UseY)
            {
                m_VerticalVirtualAxis.Update(delta.y);
            }
        }

        void CreateVirtualAxes()
        {
            // set axes to use
            m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);

            // create new axes based on axes to use
            if (m_UseX)
            {
                m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
            }
            if (m_UseY)
            {
                m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
            }

            // The action axis is always registered, whatever axesToUse is.
            m_ActionVirtualAxis = new CrossPlatformInputManager.VirtualAxis(actionAxisName);
            CrossPlatformInputManager.RegisterVirtualAxis(m_ActionVirtualAxis);
        }


        public void OnDrag(PointerEventData data)
        {
            // Under auto-target the knob stays put and only the fire action axis is driven.
            if (AutoTarget)
                return;
            var newPos = Vector3.zero;
            
            Vector2 delta = data.position - (Vector2)m_StartPos;
            // The knob is clamped to a circle of MovementRange around the start; a 150 px drag
            // with range 100 stops at 100 px.
            newPos = delta.magnitude < MovementRange ?
                (Vector3) data.position : 
                (Vector3) ((Vector2)m_StartPos + delta.normalized * MovementRange);

            transform.position = newPos;
            UpdateVirtualAxes(transform.position);
        }

        public void OnPointerUp(PointerEventData data)
        {
            // Fire stops on release even in auto-target mode, before the early return.
            m_ActionVirtualAxis.Update(0);

            if (AutoTarget)
                return;
            transform.position = m_StartPos;
            UpdateVirtualAxes(m_StartPos);
        }

        public void OnPointerDown(PointerEventData data)
        {
            // Listeners are raised before the fire axis is set to 1.
            FirePointerDownEvet();
            m_ActionVirtualAxis.Update(1);
            if (AutoTarget)
                return;
            var newPos = Vector3.zero;

            Vector2 delta = data.position - (Vector2)m_StartPos;
            newPos = delta.magnitude < MovementRange ?
                (Vector3)data.position :
                (Vector3)((Vector2)m_StartPos + delta.normalized * MovementRange);

            transform.position = newPos;
            UpdateVirtualAxes(transform.position);
        }

        void FirePointerDownEvet()
        {
            if (PointerDown != null)
                PointerDown(this);
        }

        /// <summary>
        /// Axes are removed on disable and created again in OnEnable.
        /// </summary>
        void OnDisable()
        {
            // remove the joysticks from the cross platform input
            if (m_UseX)
            {
                m_HorizontalVirtualAxis.Remove();
            }
            if (m_UseY)
            {
                m_VerticalVirtualAxis.Remove();
            }
            m_ActionVirtualAxis.Remove();
        }
    }
}
