// Replacement for JsonFx.Json's JsonWriter: writes an object's public fields and properties as
// compact JSON, handing the work on to Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        /// <summary>
        /// Enums are written by name and null members as null, as JsonFx writes them.
        /// </summary>
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None, Settings);
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        };
    }
}
