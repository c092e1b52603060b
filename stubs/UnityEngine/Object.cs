// Stand-in for the Unity engine, written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		static readonly MethodInfo shallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		readonly int id = ++count;
		internal bool dead;

		public virtual string name { get; set; }

		public override int GetHashCode() => id;

		public override bool Equals(object other) => (other == null || other is Object) && this == other as Object;

		// A destroyed object equals null.
		public static bool operator ==(Object x, Object y)
		{
			bool a = x is null || x.dead, b = y is null || y.dead;
			return a || b ? a && b : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public static implicit operator bool(Object exists) => exists != null;

		public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, false, default, default);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, true, position, rotation);

		// Pending until the end of the frame (or t seconds of scaled time later).
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
			{
				Host.doomed.Add((obj, Time.now + t));
			}
		}

		/// <summary>
		/// Marks the root of the target's hierarchy as kept, so a child drags its whole tree along;
		/// Unity instead acts only on root objects and warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		// Objects active in the hierarchy and their components.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in GameObject.all)
			{
				if (g.activeInHierarchy)
				{
					found.AddRange(g.comps.Prepend<Object>(g).Where(type.IsInstanceOfType));
				}
			}
			return found.ToArray();
		}

		// Destroys at once: OnDisable and OnDestroy, then the object counts as null.
		internal static void Kill(Object o)
		{
			// A Transform is skipped without a message here, while Unity refuses to destroy a
			// Transform component and logs an error.
			if (o.dead || o is Transform)
			{
				return;
			}
			if (o is GameObject g)
			{
				foreach (Component c in g.comps.ToArray())
				{
					Kill(c);
				}
				foreach (Transform k in g.transform)
				{
					Kill(k.gameObject);
				}
				g.transform.Link(null);
				GameObject.all.Remove(g);
				g.dead = g.transform.dead = true;
				return;
			}
			if (o is MonoBehaviour m)
			{
				if (m.enableSent)
				{
					m.enableSent = false;
					Msg.Send(m, "OnDisable");
				}
				if (m.awakeSent)
				{
					Msg.Send(m, "OnDestroy");
				}
			}
			((Component)o).gameObject.comps.Remove((Component)o);
			o.dead = true;
		}

		// Copies the whole object as a new root; Awake/OnEnable come once the copy exists and is placed.
		static Object Copy(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			Host.building++;
			Clone(from.transform, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			Transform copy = ((GameObject)map[from]).transform;
			copy.name = from.name + "(Clone)";
			copy.position = place ? position : from.transform.position;
			copy.rotation = place ? rotation : from.transform.rotation;
			Host.EndBuild();
			return map[original];
		}

		static void Clone(Transform from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject o = from.gameObject;
			var g = new GameObject(o.name, from.GetType()) { tag = o.tag, layer = o.layer, self = o.self };
			map[o] = g;
			map[from] = g.transform;
			g.transform.Link(parent);
			foreach (Component c in o.comps)
			{
				if (!(c is Transform))
				{
					map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform k in from)
			{
				Clone(k, g.transform, map);
			}
		}

		// Public and [SerializeField] instance fields, not [NonSerialized] ones.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		// Objects inside the copy become their copies; lists and arrays are new; [Serializable] classes
		// of the project are cloned shallowly.
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
			{
				return map.TryGetValue(o, out Object n) ? n : v;
			}
			if (v is IList list && (v is Array || v.GetType().IsGenericType))
			{
				IList copy = v is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(v.GetType());
				for (int i = 0; i < list.Count; i++)
				{
					if (v is Array)
					{
						copy[i] = Remap(list[i], map);
					}
					else
					{
						copy.Add(Remap(list[i], map));
					}
				}
				return copy;
			}
			Type t = v?.GetType();
			return t != null && t.IsClass && t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) ? shallowCopy.Invoke(v, null) : v;
		}
	}
}
