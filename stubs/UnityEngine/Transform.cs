// Stand-in for the Unity engine, written for this project; not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// World values: parent.rotation * Scale(parent.lossyScale, local) + parent.position.
	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		[SerializeField] internal Vector3 lp;
		[SerializeField] internal Quaternion lr = Quaternion.identity;
		[SerializeField] internal Vector3 ls = Vector3.one;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => p == null ? lp : p.rotation * Vector3.Scale(p.lossyScale, lp) + p.position;
			set => lp = p == null ? value : Div(Quaternion.Inverse(p.rotation) * (value - p.position), p.lossyScale);
		}

		public Quaternion rotation
		{
			get => p == null ? lr : p.rotation * lr;
			set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => p == null ? ls : Vector3.Scale(p.lossyScale, ls);
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => p == null ? this : p.root;
		public Transform parent { get => p; set => SetParent(value); }
		public int childCount => kids.Count;

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => kids[index];

		// Children of a snapshot, so the hierarchy may change while it is walked.
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (parent == p)
			{
				return;
			}
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			Link(parent);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			gameObject.SyncTree();
		}

		internal void Link(Transform parent)
		{
			p?.kids.Remove(this);
			p = parent;
			p?.kids.Add(this);
		}

		// Path of child names, e.g. "ResultPVP/ResultPanel".
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.kids.Find(k => k.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}


		// Replaces this transform by n (AddComponent<RectTransform>), keeping place, parent and children.
		internal void Become(Transform n)
		{
			n.gameObject = gameObject;
			n.lp = lp;
			n.lr = lr;
			n.ls = ls;
			n.p = p;
			if (p != null)
			{
				p.kids[p.kids.IndexOf(this)] = n;
			}
			foreach (Transform k in kids)
			{
				k.p = n;
				n.kids.Add(k);
			}
			gameObject.comps[gameObject.comps.IndexOf(this)] = n;
			gameObject.transform = n;
			dead = true;
		}

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}

	/// <summary>
	/// Keeps only sizeDelta, as a plain field; Unity's RectTransform also has anchors, pivot,
	/// anchoredPosition and rect.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

	}
}
