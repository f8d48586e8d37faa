// Stand-in for SimpleJSON (JSONNode.Parse): parsing is handed to System.Text.Json; a node reads as its
// text (a number's text for numbers, a string's value for strings).
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;

		JSONNode(JsonElement element) { this.element = element; }

		public static JSONNode Parse(string aJSON)
		{
			return new JSONNode(JsonSerializer.Deserialize<JsonElement>(aJSON));
		}

		/// <summary>null past the end or on a node that is not an array.</summary>
		public JSONNode this[int aIndex]
		{
			get
			{
				if (element.ValueKind != JsonValueKind.Array || aIndex < 0 || aIndex >= element.GetArrayLength()) return null;
				return new JSONNode(element[aIndex]);
			}
		}

		/// <summary>null for a missing key or on a node that is not an object.</summary>
		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement v;
				if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(aKey, out v)) return null;
				return new JSONNode(v);
			}
		}

		/// <summary>A string's value, a number's or literal's text; "" for arrays and objects.</summary>
		public string Value
		{
			get
			{
				switch (element.ValueKind)
				{
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Array:
					case JsonValueKind.Object: return "";
					default: return element.GetRawText();
				}
			}
		}

		public static implicit operator string(JSONNode d)
		{
			return (object)d == null ? null : d.Value;
		}

		/// <summary>The node as JSON text.</summary>
		public override string ToString()
		{
			return element.GetRawText();
		}
	}
}
