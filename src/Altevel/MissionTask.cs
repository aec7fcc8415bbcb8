/*
 * Base class for mission objectives. Subclasses set up listeners in Initialize, report progress as
 * a fraction and as text, and move State to Completed or Failed. Setting State raises StateChanged
 * only when the value actually changes. OnProgressChanged passes the current GetProgress result to
 * ProgressChanged listeners.
 */
using System;
using UnityEngine;

namespace Altevel
{
    public abstract class MissionTask : MonoBehaviour
    {
        [SerializeField]
        private bool isAdditional;

        private StateOfTask _state;

        public event Action<MissionTask, float> ProgressChanged;
        public event Action<MissionTask, StateOfTask> StateChanged;

        public bool IsAdditional
        {
            get { return isAdditional; }
        }

        public StateOfTask State
        {
            get { return _state; }
            set
            {
                // Assigning the same state again, such as a second Completed, raises nothing.
                if (_state == value)
                {
                    return;
                }
                _state = value;
                if (StateChanged != null)
                {
                    StateChanged(this, _state);
                }
            }
        }

        public virtual void Initialize()
        {
        }

        public abstract float GetProgress();
        public abstract string GetFormattedProgress();

        public virtual void MissionEnd()
        {
        }

        protected virtual void OnProgressChanged()
        {
            Action<MissionTask, float> handler = ProgressChanged;
            if (handler != null) handler(this, GetProgress());
        }
    }
}
