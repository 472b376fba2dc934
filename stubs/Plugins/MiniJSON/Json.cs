// Stand-in for MiniJSON: Json.Deserialize hands the parsing to LitJson and gives plain values back:
// objects as Dictionary<string, object>, arrays as List<object>, strings, numbers (long or double),
// booleans and null. Text that is not JSON gives null.
using System.Collections.Generic;
using LitJson;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try { return Convert(LitJson.JsonMapper.ToObject(json)); }
			catch (JsonException) { return null; }
		}

		static object Convert(JsonData data)
		{
			if (data == null) return null;
			switch (data.GetJsonType())
			{
				case JsonType.Object:
					var dictionary = new Dictionary<string, object>();
					foreach (var key in data.Keys) dictionary[key] = Convert(data[key]);
					return dictionary;
				case JsonType.Array:
					var list = new List<object>();
					for (var i = 0; i < data.Count; i++) list.Add(Convert(data[i]));
					return list;
				case JsonType.String: return (string)data;
				case JsonType.Int: return (long)(int)data;
				case JsonType.Long: return (long)data;
				case JsonType.Double: return (double)data;
				case JsonType.Boolean: return (bool)data;
				default: return null;
			}
		}
	}
}
