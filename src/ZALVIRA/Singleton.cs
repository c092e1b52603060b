using UnityEngine;

namespace ZALVIRA
{
	/// <summary>
	/// Instance is the live T of the loaded level, looked up among the active objects. It is null
	/// when the level has none: it is never created.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		protected static T instance;

		public static T Instance
		{
			get
			{
				// A destroyed instance compares equal to null, so the next level's one is found.
				if (Singleton<T>.instance == null)
				{
					Singleton<T>.instance = Object.FindObjectOfType<T>();
				}
				return Singleton<T>.instance;
			}
		}
	}
}
