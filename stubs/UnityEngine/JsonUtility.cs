// Unity engine stand-in: JsonUtility.
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class JsonUtility {
		private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) {
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static void FromJsonOverwrite(string json, object target) {
			object loaded = JsonSerializer.Deserialize(json, target.GetType(), options);
			foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject()) {
				FieldInfo field = target.GetType().GetField(property.Name);
				field?.SetValue(target, field.GetValue(loaded));
			}
		}
	}
}
