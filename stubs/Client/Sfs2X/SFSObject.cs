// Replaces the SmartFox client's SFSObject: typed key/value data, and the JSON codec of the wire
// (../shared/PROTOCOL.md): one JSON object per line, each value written as [type, value] so it keeps its type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
	/// <summary>
	/// Values can only be int, bool, UTF string, arrays of int or string, and nested objects.
	/// SmartFox's own ISFSObject also carries long, double, float, byte, short, null and SFSArray
	/// values, among others.
	/// </summary>
	public interface ISFSObject
	{
		void PutInt(string key, int value);
		void PutBool(string key, bool value);
		void PutUtfString(string key, string value);
		void PutIntArray(string key, int[] value);
		void PutUtfStringArray(string key, string[] value);
		void PutSFSObject(string key, ISFSObject value);
		int GetInt(string key);
		bool GetBool(string key);
		string GetUtfString(string key);
		int[] GetIntArray(string key);
		string[] GetUtfStringArray(string key);
		ISFSObject GetSFSObject(string key);
		bool ContainsKey(string key);
		string ToJson();
	}

	public class SFSObject : ISFSObject
	{
		private readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public void PutInt(string key, int value) { data[key] = value; }
		public void PutBool(string key, bool value) { data[key] = value; }
		public void PutUtfString(string key, string value) { data[key] = value; }
		public void PutIntArray(string key, int[] value) { data[key] = value; }
		public void PutUtfStringArray(string key, string[] value) { data[key] = value; }
		public void PutSFSObject(string key, ISFSObject value) { data[key] = value; }

		// A missing key (or one holding another type) reads as the type's default.
		private T Get<T>(string key)
		{
			object value;
			return data.TryGetValue(key, out value) && value is T ? (T)value : default(T);
		}

		public int GetInt(string key) { return Get<int>(key); }
		public bool GetBool(string key) { return Get<bool>(key); }
		public string GetUtfString(string key) { return Get<string>(key); }
		public int[] GetIntArray(string key) { return Get<int[]>(key); }
		public string[] GetUtfStringArray(string key) { return Get<string[]>(key); }
		public ISFSObject GetSFSObject(string key) { return Get<ISFSObject>(key); }
		public bool ContainsKey(string key) { return data.ContainsKey(key); }

		public override string ToString() { return ToJson(); }

		/// <summary>One line of JSON: {"key": ["int", 5], "name": ["utf", "x"], ...}.</summary>
		public string ToJson()
		{
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(writer, this);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		private static void Write(Utf8JsonWriter w, SFSObject obj)
		{
			w.WriteStartObject();
			foreach (KeyValuePair<string, object> pair in obj.data)
			{
				w.WriteStartArray(pair.Key);
				object v = pair.Value;
				if (v is int) { w.WriteStringValue("int"); w.WriteNumberValue((int)v); }
				else if (v is bool) { w.WriteStringValue("bool"); w.WriteBooleanValue((bool)v); }
				else if (v is int[])
				{
					w.WriteStringValue("int[]");
					w.WriteStartArray();
					foreach (int i in (int[])v) w.WriteNumberValue(i);
					w.WriteEndArray();
				}
				else if (v is string[])
				{
					w.WriteStringValue("utf[]");
					w.WriteStartArray();
					foreach (string s in (string[])v) w.WriteStringValue(s);
					w.WriteEndArray();
				}
				else if (v is SFSObject) { w.WriteStringValue("obj"); Write(w, (SFSObject)v); }
				else { w.WriteStringValue("utf"); w.WriteStringValue((string)v); }
				w.WriteEndArray();
			}
			w.WriteEndObject();
		}

		public static SFSObject FromJson(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return Read(doc.RootElement);
			}
		}

		private static SFSObject Read(JsonElement e)
		{
			SFSObject obj = new SFSObject();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				JsonElement v = p.Value[1];
				switch (p.Value[0].GetString())
				{
					case "int": obj.PutInt(p.Name, v.GetInt32()); break;
					case "bool": obj.PutBool(p.Name, v.GetBoolean()); break;
					case "utf": obj.PutUtfString(p.Name, v.GetString()); break;
					case "obj": obj.PutSFSObject(p.Name, Read(v)); break;
					case "int[]":
						List<int> ints = new List<int>();
						foreach (JsonElement i in v.EnumerateArray()) ints.Add(i.GetInt32());
						obj.PutIntArray(p.Name, ints.ToArray());
						break;
					case "utf[]":
						List<string> strings = new List<string>();
						foreach (JsonElement s in v.EnumerateArray()) strings.Add(s.GetString());
						obj.PutUtfStringArray(p.Name, strings.ToArray());
						break;
					default: throw new FormatException("unknown SFSObject value type " + p.Value[0]);
				}
			}
			return obj;
		}
	}
}
