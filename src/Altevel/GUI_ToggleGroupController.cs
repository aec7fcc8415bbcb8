/*
 * Base class for controllers that react to their child toggles. It passes each toggle's component
 * of type T to OnToggleEnable or OnToggleDisable. Awake collects every child toggle, inactive ones
 * included. Start subscribes to each toggle's changes and applies its current state. OnEnable
 * reapplies the states, and OnDisable sends every component to OnToggleDisable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public abstract class GUI_ToggleGroupController<T> : MonoBehaviour
	{
		protected ToggleGroup group;

		public ToggleGroup Group
		{
			get { return this.GetComponent(ref group); }
		}

		protected List<Toggle> toggles;

		void Awake()
		{
			toggles = GetComponentsInChildren<Toggle>(true).ToList();
		}

		protected virtual void Start()
		{
			foreach (var toggle in toggles)
			{
				// The component is looked up once here and captured by the listener below, so
				// later changes reuse it.
				var activeToggleComponent = toggle.GetComponent<T>();
				toggle.onValueChanged.AddListener(isOn =>
				{
					if (isOn)
						OnToggleEnable(activeToggleComponent);
					else
						OnToggleDisable(activeToggleComponent);
				});

				if (toggle.isOn)
					OnToggleEnable(activeToggleComponent);
				else
					OnToggleDisable(activeToggleComponent);
			}
		}

		/// <summary>
		/// Unity runs OnEnable before Start on the first activation, so the initial states are
		/// applied here and then again in Start.
		/// </summary>
		protected virtual void OnEnable()
		{
			foreach (var toggle in toggles)
			{
				var toggleComponent = toggle.GetComponent<T>();
				if (toggle.isOn)
					OnToggleEnable(toggleComponent);
				else
					OnToggleDisable(toggleComponent);
			}
		}

		protected virtual void OnDisable()
		{
			foreach (var toggle in toggles)
			{
				var toggleComponent = toggle.GetComponent<T>();
				OnToggleDisable(toggleComponent);
			}
		}

		protected abstract void OnToggleEnable(T component);
		protected abstract void OnToggleDisable(T component);
	}
}
