// Replacement for the ObjectsPool library: reuses inactive copies of a prefab component, making more with Instantiate.
using System.Collections.Generic;
using UnityEngine;

namespace ObjectsPool
{
	public static class ObjectPool
	{
		private static readonly Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();

		/// <summary>
		/// Makes size inactive copies of the prefab ready for use.
		/// </summary>
		public static void CreatePool<T>(T prefab, int size) where T : Component
		{
			var pool = GetPool(prefab);
			for (int i = 0; i < size; i++)
			{
				pool.Add(MakeCopy(prefab, false));
			}
		}

		/// <summary>
		/// An inactive pooled copy of the prefab (or a new one when there is none and grow is set, else null),
		/// placed at position and rotation and activated when active is set.
		/// </summary>
		public static T GetComponent<T>(T prefab, Vector3 position, Quaternion rotation, bool active, bool grow) where T : Component
		{
			var pool = GetPool(prefab);
			Component copy = null;
			foreach (var item in pool)
			{
				if (!item.gameObject.activeSelf)
				{
					copy = item;
					break;
				}
			}
			if (copy == null)
			{
				if (!grow)
				{
					return null;
				}
				copy = MakeCopy(prefab, false);
				pool.Add(copy);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.gameObject.SetActive(active);
			return (T)copy;
		}

		/// <summary>
		/// Gives the copy back to its pool (deactivates it), or destroys it when destroy is set.
		/// </summary>
		public static void ReturnComponent<T>(T obj, bool destroy) where T : Component
		{
			if (destroy)
			{
				Object.Destroy(obj.gameObject);
				return;
			}
			obj.gameObject.SetActive(false);
		}

		private static List<Component> GetPool(Component prefab)
		{
			List<Component> pool;
			if (!pools.TryGetValue(prefab, out pool))
			{
				pool = new List<Component>();
				pools[prefab] = pool;
			}
			// Copies destroyed with their scene are dropped.
			pool.RemoveAll(x => x == null);
			return pool;
		}

		private static Component MakeCopy(Component prefab, bool active)
		{
			var copy = Object.Instantiate(prefab);
			copy.gameObject.SetActive(active);
			return copy;
		}
	}
}
