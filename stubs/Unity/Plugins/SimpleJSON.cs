// Stand-in for SimpleJSON: JSON.Parse and the JSONNode reads the game makes (string and int indexers,
// Count, Value, conversions to string and int). The parsing is handed to Newtonsoft's JToken.
// A missing key or index gives a node whose Value is "" and that converts to 0 / "".
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON {
	public class JSONNode {
		readonly JToken token;

		public JSONNode(JToken token) {
			this.token = token;
		}

		public JSONNode this[string aKey] {
			get {
				JObject obj = token as JObject;
				return new JSONNode(obj != null ? obj[aKey] : null);
			}
		}

		public JSONNode this[int aIndex] {
			get {
				JArray array = token as JArray;
				if (array == null || aIndex < 0 || aIndex >= array.Count) {
					return new JSONNode(null);
				}
				return new JSONNode(array[aIndex]);
			}
		}

		public int Count {
			get {
				JContainer container = token as JContainer;
				return container != null ? container.Count : 0;
			}
		}

		// A string's text, a number's or boolean's invariant text; "" for anything else.
		public string Value {
			get {
				JValue value = token as JValue;
				if (value == null || value.Value == null) {
					return "";
				}
				if (value.Type == JTokenType.Boolean) {
					return (bool)value.Value ? "true" : "false";
				}
				return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
			}
		}

		public static implicit operator string(JSONNode d) {
			return d.Value;
		}

		public static implicit operator int(JSONNode d) {
			int result;
			return int.TryParse(d.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}
	}

	public static class JSON {
		public static JSONNode Parse(string aJSON) {
			using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON))) {
				// Keep date-like strings as the text they are.
				reader.DateParseHandling = DateParseHandling.None;
				return new JSONNode(JToken.ReadFrom(reader));
			}
		}
	}
}
