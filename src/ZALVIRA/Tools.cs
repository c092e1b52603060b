using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZALVIRA
{
	public static class Tools
	{
		/// <summary>
		/// Broadcasts to every active root object, the DontDestroyOnLoad ones included; nobody has
		/// to answer.
		/// </summary>
		public static void BroadcastMessageToAll(string message)
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				// A receiver may have destroyed an object still in the list.
				if (t != null && t.parent == null)
				{
					t.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		public static void ShuffleIList<T>(IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
		}

		/// <summary>
		/// DataContractSerializer keeps the private fields of [Serializable] classes, as
		/// BinaryFormatter did.
		/// </summary>
		public static byte[] SerializeObject(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new DataContractSerializer(obj.GetType()).WriteObject(stream, obj);
				return stream.ToArray();
			}
		}

		public static T DeSerializeBytes<T>(byte[] bytes)
		{
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
			}
		}

		// Kept in PlayerPrefs as a base64 string.
		public static void Save(string key, object obj)
		{
			PlayerPrefs.SetString(key, Convert.ToBase64String(Tools.SerializeObject(obj)));
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Gives null (the default of T) when nothing was saved under key.
		/// </summary>
		public static T Load<T>(string key)
		{
			string data = PlayerPrefs.GetString(key);
			if (string.IsNullOrEmpty(data))
			{
				return default(T);
			}
			return Tools.DeSerializeBytes<T>(Convert.FromBase64String(data));
		}

		/// <summary>
		/// Waits seconds of unscaled time, so it also ends while the game is paused.
		/// </summary>
		public static CustomYieldInstruction WaitForRealTime(float seconds)
		{
			return new RealTimeWait(Time.unscaledTime + seconds);
		}

		private class RealTimeWait : CustomYieldInstruction
		{
			private float endTime;

			public RealTimeWait(float endTime)
			{
				this.endTime = endTime;
			}

			public override bool keepWaiting
			{
				get { return Time.unscaledTime < this.endTime; }
			}
		}

		/// <summary>
		/// True when the pointer or one of the touches is over UI.
		/// </summary>
		public static bool IsUserTouchingUI()
		{
			EventSystem eventSystem = EventSystem.current;
			if (eventSystem == null)
			{
				return false;
			}
			if (eventSystem.IsPointerOverGameObject())
			{
				return true;
			}
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (eventSystem.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
				{
					return true;
				}
			}
			return false;
		}
	}
}
