// Stand-in for JsonFx (JsonFx.Json JsonWriter and JsonReader), handing on to System.Text.Json.
namespace JsonFx.Json
{
	static class JsonFxOptions
	{
		// Public fields are serialized as JsonFx does, beside public properties.
		internal static readonly System.Text.Json.JsonSerializerOptions Options =
			new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return System.Text.Json.JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), JsonFxOptions.Options);
		}
	}

	public static class JsonReader
	{
		public static T Deserialize<T>(string json)
		{
			return System.Text.Json.JsonSerializer.Deserialize<T>(json, JsonFxOptions.Options);
		}
	}
}
