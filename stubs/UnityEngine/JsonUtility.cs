// Stand-in for the Unity engine (not rebuilt): JsonUtility over System.Text.Json, public fields only.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {
	public static class JsonUtility {
		private static JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver {
				Modifiers = { info => {
					foreach (JsonPropertyInfo property in info.Properties) {
						if (!(property.AttributeProvider is FieldInfo field) || (field.Attributes & FieldAttributes.NotSerialized) != 0) {
							property.ShouldSerialize = (obj, value) => false;
							property.Set = null;
						}
					}
				} }
			}
		};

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
