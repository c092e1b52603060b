// Stand-in for SimpleJSON, written for this project; not SimpleJSON's code.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	/// <summary>
	/// A view on a System.Text.Json node. A missing key gives a node that equals null and whose
	/// Value is "".
	/// </summary>
	public class JSONNode
	{
		internal readonly JsonNode node;

		internal JSONNode(JsonNode node)
		{
			this.node = node;
		}

		// Text that is not JSON gives null.
		public static JSONNode Parse(string text)
		{
			try
			{
				return new JSONNode(JsonNode.Parse(text));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public JSONNode this[string key] => new JSONNode(node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null);

		// Strings without quotes, numbers and booleans as written, anything else "".
		public string Value => node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : "";

		public JSONArray AsArray => new JSONArray(node as JsonArray);

		public static implicit operator string(JSONNode n) => n?.Value;

		public static bool operator ==(JSONNode a, object b) => ReferenceEquals(a?.node, b is JSONNode n ? n.node : b);
		public static bool operator !=(JSONNode a, object b) => !(a == b);
		public override bool Equals(object other) => this == other;
		public override int GetHashCode() => node?.GetHashCode() ?? 0;
	}

	// Not an array gives an empty one.
	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		internal JSONArray(JsonArray array) : base(array)
		{
		}

		public IEnumerator<JSONNode> GetEnumerator()
		{
			if (node is JsonArray a)
			{
				foreach (JsonNode item in a)
				{
					yield return new JSONNode(item);
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
