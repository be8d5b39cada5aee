// Stand-in for JsonFx.Json: reading and writing JSON, handed on to System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		/// <summary>
		/// Empty or null text gives default(T). Untyped values (object) are JsonElements whose ToString() is the plain number or string.
		/// </summary>
		public static T Deserialize<T>(string pvalue)
		{
			return string.IsNullOrEmpty(pvalue) ? default(T) : JsonSerializer.Deserialize<T>(pvalue, JsonWriter.Options);
		}
	}

	public class JsonWriter
	{
		internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Public properties and fields under their own names.
		/// </summary>
		public static string Serialize(object pvalue)
		{
			return JsonSerializer.Serialize<object>(pvalue, Options);
		}
	}
}
