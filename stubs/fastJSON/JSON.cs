// Stand-in for fastJSON: JSON.ToObject<T> as the config tables call it, for bare values ("60",
// "true", "1.5"), lists and objects with public fields, handed on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace fastJSON
{
    public static class JSON
    {
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
        };

        public static T ToObject<T>(string json) => JsonSerializer.Deserialize<T>(json, s_options);
    }
}
