// Replacement for the JSONObject asset, written from its callers: an empty object prints "null";
// AddField makes it an object, Add an array; parsing hands to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public bool b;

    public JSONObject() { }

    /// <summary>Parses JSON text.</summary>
    public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) { }

    JSONObject(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (var p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (var v in e.EnumerateArray()) list.Add(new JSONObject(v));
                break;
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; str = e.GetRawText(); break;
            case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
        }
    }

    static JSONObject Value(Type t, string s, bool v = false) => new JSONObject { type = t, str = s, b = v };

    public void AddField(string name, JSONObject obj)
    {
        type = Type.OBJECT;
        keys.Add(name);
        list.Add(obj);
    }
    public void AddField(string name, string val) => AddField(name, Value(Type.STRING, val));
    public void AddField(string name, int val) => AddField(name, Value(Type.NUMBER, val.ToString(CultureInfo.InvariantCulture)));
    public void AddField(string name, double val) => AddField(name, Value(Type.NUMBER, val.ToString("R", CultureInfo.InvariantCulture)));
    public void AddField(string name, bool val) => AddField(name, Value(Type.BOOL, null, val));

    public void Add(JSONObject obj)
    {
        type = Type.ARRAY;
        list.Add(obj);
    }
    public void Add(string val) => Add(Value(Type.STRING, val));
    public void Add(int val) => Add(Value(Type.NUMBER, val.ToString(CultureInfo.InvariantCulture)));

    public void Clear()
    {
        type = Type.NULL;
        list.Clear();
        keys.Clear();
        str = null;
    }

    public JSONObject GetField(string name)
    {
        int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
        return i < 0 ? null : list[i];
    }

    public bool HasField(string name) => GetField(name) != null;

    public void RemoveField(string name)
    {
        int i = keys.IndexOf(name);
        if (i < 0) return;
        keys.RemoveAt(i);
        list.RemoveAt(i);
    }

    public JSONObject this[int index] => list[index];

    public int Count => list.Count;

    public override string ToString()
    {
        var sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    void Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING: Quote(sb, str); break;
            case Type.NUMBER: sb.Append(str); break;
            case Type.BOOL: sb.Append(b ? "true" : "false"); break;
            case Type.NULL: sb.Append("null"); break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); list[i].Write(sb); }
                sb.Append(']');
                break;
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); Quote(sb, keys[i]); sb.Append(':'); list[i].Write(sb); }
                sb.Append('}');
                break;
        }
    }

    static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            if (c == '"' || c == '\\') sb.Append('\\').Append(c);
            else if (c == '\n') sb.Append("\\n");
            else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
            else sb.Append(c);
        }
        sb.Append('"');
    }
}
