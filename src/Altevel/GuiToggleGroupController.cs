/*
 * Generic base class that pairs each child Toggle with a component of type T on the same object
 * and reports on or off through OnToggleEnable and OnToggleDisable. Awake collects every child
 * toggle, including inactive ones. Start subscribes to each toggle and reports its state, OnEnable
 * reports the states again, and OnDisable reports every toggle as off. Because Unity runs OnEnable
 * before Start, the first activation reports each toggle twice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public abstract class GuiToggleGroupController<T> : MonoBehaviour
	{
		protected ToggleGroup group;
		protected List<Toggle> toggles;

		public ToggleGroup Group
		{
			get { return this.GetComponent(ref group); }
		}

		protected virtual void Awake()
		{
			toggles = GetComponentsInChildren<Toggle>(true).ToList();
		}

		protected virtual void Start()
		{
			foreach (var toggle in toggles)
			{
				// The component is fetched once and captured by the listener, so a T added to the
				// object later is not seen.
				T activeToggleComponent = toggle.GetComponent<T>();
				toggle.onValueChanged.AddListener((bool isOn) =>
				{
					if (isOn)
					{
						OnToggleEnable(activeToggleComponent);
					}
					else
					{
						OnToggleDisable(activeToggleComponent);
					}
				});

				// The listener fires only on later changes, so the current state is reported here
				// by hand.
				if (toggle.isOn)
				{
					OnToggleEnable(activeToggleComponent);
				}
				else
				{
					OnToggleDisable(activeToggleComponent);
				}
			}
		}

		protected virtual void OnEnable()
		{
			foreach (var toggle in toggles)
			{
				T activeToggleComponent = toggle.GetComponent<T>();
				if (toggle.isOn)
				{
					OnToggleEnable(activeToggleComponent);
				}
				else
				{
					OnToggleDisable(activeToggleComponent);
				}
			}
		}

		protected virtual void OnDisable()
		{
			foreach (var toggle in toggles)
			{
				T activeToggleComponent = toggle.GetComponent<T>();
				// Every toggle is reported as off here, whatever its isOn value.
				OnToggleDisable(activeToggleComponent);
			}
		}

		protected abstract void OnToggleEnable(T  component);
		protected abstract void OnToggleDisable(T component);
	}
}
