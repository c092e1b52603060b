using UnityEngine;

namespace ZALVIRA
{
	/// <summary>
	/// The first instance is kept across level loads and runs OnAwake; a later duplicate, as a
	/// reloaded level brings, destroys its own GameObject.
	/// </summary>
	public class SingletonPersist<T> : Singleton<T> where T : MonoBehaviour
	{
		protected void Awake()
		{
			if (Singleton<T>.instance != null && Singleton<T>.instance != this)
			{
				Object.Destroy(base.gameObject);
				return;
			}
			Singleton<T>.instance = this as T;
			Object.DontDestroyOnLoad(base.gameObject);
			this.OnAwake();
		}

		protected virtual void OnAwake()
		{
		}
	}
}
