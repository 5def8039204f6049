// Stand-in for the MiniJSON parser that Loaddatajson imports. It hands the parsing on to
// System.Text.Json and gives Dictionary<string,object> for an object, List<object> for an array,
// and string, long, double, bool or null for the rest.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Alledor.MiniJSONlordavio
{
    public static class Json
    {
        /// <summary>Null when the text is not JSON.</summary>
        public static object Deserialize(string json)
        {
            try
            {
                using var document = JsonDocument.Parse(json);
                return Convert(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Convert).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.TryGetInt64(out long l) ? l : e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null,
        };
    }
}
