// Stand-in for the plug-in's JSONObject: reads JSON text, parsed with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON {

	public class JSONObject {

		JsonElement element;

		public JSONObject(string pjson) : this(JsonSerializer.Deserialize<JsonElement>(pjson)) {
		}

		JSONObject(JsonElement pelement) {
			element = pelement;
		}

		public bool HasField(string pname) {
			JsonElement _value;
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(pname, out _value);
		}

		public JSONObject this[string pname] {
			get {
				return new JSONObject(element.GetProperty(pname));
			}
		}

		/// <summary>
		/// The text of a string value, the JSON text of any other.
		/// </summary>
		public string Str {
			get {
				return element.ToString();
			}
		}

		/// <summary>
		/// The items of an array, or the values of an object's fields.
		/// </summary>
		public List<JSONObject> list {
			get {
				List<JSONObject> _list = new List<JSONObject>();
				if (element.ValueKind == JsonValueKind.Array) {
					foreach (JsonElement _item in element.EnumerateArray()) {
						_list.Add(new JSONObject(_item));
					}
				} else if (element.ValueKind == JsonValueKind.Object) {
					foreach (JsonProperty _property in element.EnumerateObject()) {
						_list.Add(new JSONObject(_property.Value));
					}
				}
				return _list;
			}
		}
	}
}
