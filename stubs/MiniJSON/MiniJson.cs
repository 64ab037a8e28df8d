// Stand-in for MiniJson (the MiniJSON helper): JsonDecode parses with System.Text.Json into what MiniJSON gives: Dictionary<string, object>, List<object>, string, long or double, bool, null; null on bad or missing input.
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJson
{
    public static object JsonDecode(string json)
    {
        if (json == null) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = Convert(p.Value);
                return dic;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement i in e.EnumerateArray()) list.Add(Convert(i));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number:
                long l;
                if (e.TryGetInt64(out l)) return l;
                return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
