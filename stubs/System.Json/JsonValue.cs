// Stand-in for the System.Json library (JsonValue, JsonObject, JsonArray): what AEDData calls, parsed by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace System.Json
{
	public class JsonValue
	{
		protected readonly JsonElement element;

		internal JsonValue(JsonElement element)
		{
			this.element = element;
		}

		internal static JsonValue From(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object: return new JsonObject(element);
				case JsonValueKind.Array: return new JsonArray(element);
				default: return new JsonValue(element);
			}
		}

		public static JsonValue Load(TextReader textReader)
		{
			using (var document = JsonDocument.Parse(textReader.ReadToEnd()))
				return From(document.RootElement.Clone());
		}

		public bool ContainsKey(string key)
		{
			return element.TryGetProperty(key, out _);
		}

		public JsonValue this[string key]
		{
			get { return From(element.GetProperty(key)); }
		}

		public override string ToString()
		{
			return element.GetRawText();
		}

		/// <summary>
		/// These casts accept only the matching JSON kind: a number held as a JSON string, or 1.5
		/// cast to int, throws here, while System.Json converts such primitives with Convert.
		/// </summary>
		public static explicit operator int(JsonValue value) { return value.element.GetInt32(); }
		public static explicit operator double(JsonValue value) { return value.element.GetDouble(); }
		public static explicit operator bool(JsonValue value) { return value.element.GetBoolean(); }
		public static explicit operator string(JsonValue value) { return value.element.GetString(); }
	}

	public class JsonObject : JsonValue
	{
		internal JsonObject(JsonElement element) : base(element) { }
	}

	public class JsonArray : JsonValue, IEnumerable<JsonValue>
	{
		internal JsonArray(JsonElement element) : base(element) { }

		public IEnumerator<JsonValue> GetEnumerator()
		{
			foreach (var item in element.EnumerateArray())
				yield return From(item);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
