// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, keep;
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, whereas Unity accepts only layers 0 to 31 and reports an error
		/// otherwise.
		/// </summary>
		public int layer;

		// An active root object; RectTransform among the types makes its transform one.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			all.Add(this);
			Attach(transform = new Transform());
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => !dead && self && (transform.p == null || transform.p.gameObject.activeInHierarchy);

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in all)
			{
				if (g.name == parts[0] && (g.transform.p == null || !name.StartsWith("/")))
				{
					Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
					if (t != null && t.gameObject.activeInHierarchy)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (self != value)
			{
				self = value;
				SyncTree();
			}
		}

		/// <summary>
		/// Any string is simply compared here, and so is the tag field set without checks, whereas
		/// Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform))
				{
					transform.Become(new RectTransform());
				}
				return transform;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in r.types)
				{
					if (GetComponent(t) == null)
					{
						AddComponent(t);
					}
				}
			}
			return Attach((Component)Activator.CreateInstance(type, true));
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			comps.Add(c);
			(c as MonoBehaviour)?.Sync();
			return c;
		}

		public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(comps.OfType<T>());
				foreach (Transform k in transform.kids)
				{
					k.gameObject.Collect(found, includeInactive);
				}
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// Every script of the object, disabled ones included.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Deliver(methodName, value), methodName, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		// The object then its children, depth first; each one's active state is checked when reached.
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Require(Broadcast(methodName, parameter), methodName, options);
		}

		static void Require(bool received, string methodName, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				// A missing receiver is only printed as ordinary output here, where Unity logs it
				// as an error.
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		bool Deliver(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in comps.ToArray())
			{
				if (c is MonoBehaviour m && !m.dead)
				{
					received |= Msg.Send(m, methodName, value);
				}
			}
			return received;
		}

		bool Broadcast(string methodName, object value)
		{
			if (!activeInHierarchy)
			{
				return false;
			}
			bool received = Deliver(methodName, value);
			foreach (Transform k in transform)
			{
				received |= k.gameObject.Broadcast(methodName, value);
			}
			return received;
		}

		// Brings the scripts of this object and those below up to date with the active states.
		internal void SyncTree()
		{
			foreach (Component c in comps.ToArray())
			{
				(c as MonoBehaviour)?.Sync();
			}
			foreach (Transform k in transform)
			{
				k.gameObject.SyncTree();
			}
		}
	}
}
