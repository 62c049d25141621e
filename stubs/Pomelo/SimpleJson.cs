// Replacement for the SimpleJson that ships with the Pomelo client (not its code): a JSON object
// as a dictionary whose ToString() writes JSON, and a parser built on System.Text.Json that gives
// JsonObject, lists, long for whole numbers, double, string and bool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            var sb = new StringBuilder();
            SimpleJson.Write(sb, this);
            return sb.ToString();
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            var sb = new StringBuilder();
            SimpleJson.Write(sb, this);
            return sb.ToString();
        }
    }

    public static class SimpleJson
    {
        public static object Parse(string json)
        {
            using var doc = JsonDocument.Parse(json);
            return Convert(doc.RootElement);
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JsonObject();
                    foreach (var p in e.EnumerateObject()) o[p.Name] = Convert(p.Value);
                    return o;
                case JsonValueKind.Array:
                    var a = new JsonArray();
                    a.AddRange(e.EnumerateArray().Select(Convert));
                    return a;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        internal static void Write(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null: sb.Append("null"); break;
                case string s: sb.Append(JsonSerializer.Serialize(s)); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case IDictionary<string, object> d:
                    sb.Append('{');
                    bool first = true;
                    foreach (var kv in d)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        sb.Append(JsonSerializer.Serialize(kv.Key)).Append(':');
                        Write(sb, kv.Value);
                    }
                    sb.Append('}');
                    break;
                case IEnumerable list:
                    sb.Append('[');
                    bool firstItem = true;
                    foreach (var item in list)
                    {
                        if (!firstItem) sb.Append(',');
                        firstItem = false;
                        Write(sb, item);
                    }
                    sb.Append(']');
                    break;
                case IFormattable f: sb.Append(f.ToString(null, CultureInfo.InvariantCulture)); break;
                default: sb.Append(JsonSerializer.Serialize(v.ToString())); break;
            }
        }
    }
}
