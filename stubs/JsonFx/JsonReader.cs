// Replacement for JsonFx.Json's JsonReader: reads JSON into the public fields and properties of a
// type, handing the work on to Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        /// <summary>
        /// Empty or blank text gives the type's default (null for classes and arrays); malformed JSON
        /// throws. Members not in the JSON keep the values the type's constructor gave them, and
        /// enums are read by name or by number.
        /// </summary>
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }

        // Replace: a list or array the constructor made is replaced by the JSON's, not added to.
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new StringEnumConverter() }
        };
    }
}
