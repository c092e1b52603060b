using System.Linq;
using UnityEngine;

namespace ZALVIRA
{
	/// <summary>
	/// Looks up components by an interface they implement.
	/// </summary>
	public static class GameObjectExtensions
	{
		public static T[] GetInterfaces<T>(this GameObject go)
		{
			return go.GetComponents<Component>().OfType<T>().ToArray();
		}

		// Active children only, as GetComponentsInChildren does by default.
		public static T[] GetInterfacesInChildren<T>(this GameObject go)
		{
			return go.GetComponentsInChildren<Component>().OfType<T>().ToArray();
		}
	}
}
