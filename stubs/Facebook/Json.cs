// Stand-in for the Facebook SDK's MiniJSON: parses JSON text (through System.Text.Json) into dictionaries, lists and plain values.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON {
	public static class Json {
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long (whole) or double;
		// strings, bools and null as they are. Text that is not JSON gives null, as MiniJSON does.
		public static object Deserialize (string json) {
			if (json == null) {
				return null;
			}
			try {
				using (JsonDocument document = JsonDocument.Parse(json)) {
					return Convert(document.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object Convert (JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject()) {
						dictionary[property.Name] = Convert(property.Value);
					}
					return dictionary;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray()) {
						list.Add(Convert(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole)) {
						return whole;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
