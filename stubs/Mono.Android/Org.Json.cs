// Stand-in for Android (the phone and its OS): Org.Json, the JSON classes Android ships, only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    /// <summary>A JSON object over System.Text.Json.</summary>
    public class JSONObject : Java.Lang.Object
    {
        internal readonly System.Text.Json.Nodes.JsonObject Node;
        public JSONObject() { Node = new System.Text.Json.Nodes.JsonObject(); }
        public JSONObject(string json)
        {
            try { Node = System.Text.Json.Nodes.JsonNode.Parse(json) as System.Text.Json.Nodes.JsonObject ?? throw new JSONException("Value is not a JSONObject"); }
            catch (System.Text.Json.JsonException e) { throw new JSONException(e.Message); }
        }
        internal JSONObject(System.Text.Json.Nodes.JsonObject node) { Node = node; }
        System.Text.Json.Nodes.JsonNode Need(string name) => Node.TryGetPropertyValue(name, out var v) && v != null ? v : throw new JSONException("No value for " + name);
        public bool Has(string name) => Node.ContainsKey(name);
        public bool IsNull(string name) => !Node.TryGetPropertyValue(name, out var v) || v == null;
        public int Length() => Node.Count;
        public string GetString(string name) { var v = Need(name); return v is System.Text.Json.Nodes.JsonValue jv && jv.TryGetValue<string>(out var s) ? s : v.ToJsonString(); }
        public int GetInt(string name) { var v = Need(name); return v.GetValueKind() == System.Text.Json.JsonValueKind.String ? int.Parse(v.GetValue<string>()) : (int)v.GetValue<double>(); }
        public long GetLong(string name) { var v = Need(name); return v.GetValueKind() == System.Text.Json.JsonValueKind.String ? long.Parse(v.GetValue<string>()) : (long)v.GetValue<double>(); }
        public double GetDouble(string name) { var v = Need(name); return v.GetValueKind() == System.Text.Json.JsonValueKind.String ? double.Parse(v.GetValue<string>(), System.Globalization.CultureInfo.InvariantCulture) : v.GetValue<double>(); }
        public bool GetBoolean(string name) { var v = Need(name); return v.GetValueKind() == System.Text.Json.JsonValueKind.String ? bool.Parse(v.GetValue<string>()) : v.GetValue<bool>(); }
        public JSONObject GetJSONObject(string name) => Need(name) is System.Text.Json.Nodes.JsonObject o ? new JSONObject(o) : throw new JSONException(name + " is not a JSONObject");
        public JSONArray GetJSONArray(string name) => Need(name) is System.Text.Json.Nodes.JsonArray a ? new JSONArray(a) : throw new JSONException(name + " is not a JSONArray");
        public string OptString(string name) => OptString(name, "");
        public string OptString(string name, string fallback) { try { return IsNull(name) ? fallback : GetString(name); } catch (Exception) { return fallback; } }
        public int OptInt(string name) { try { return GetInt(name); } catch (Exception) { return 0; } }
        public JSONObject OptJSONObject(string name) => Node.TryGetPropertyValue(name, out var v) && v is System.Text.Json.Nodes.JsonObject o ? new JSONObject(o) : null;
        public JSONArray OptJSONArray(string name) => Node.TryGetPropertyValue(name, out var v) && v is System.Text.Json.Nodes.JsonArray a ? new JSONArray(a) : null;
        public JSONObject Put(string name, string value) { Node[name] = value; return this; }
        public JSONObject Put(string name, int value) { Node[name] = value; return this; }
        public JSONObject Put(string name, long value) { Node[name] = value; return this; }
        public JSONObject Put(string name, double value) { Node[name] = value; return this; }
        public JSONObject Put(string name, bool value) { Node[name] = value; return this; }
        public JSONObject Put(string name, JSONObject value) { Node[name] = value?.Node.DeepClone(); return this; }
        public JSONObject Put(string name, JSONArray value) { Node[name] = value?.Node.DeepClone(); return this; }
        public Java.Lang.Object Remove(string name) { Node.Remove(name); return null; }
        public IEnumerable<string> Keys() => Node.Select(kv => kv.Key).ToList();
        public override string ToString() => Node.ToJsonString();
    }

    public class JSONArray : Java.Lang.Object
    {
        internal readonly System.Text.Json.Nodes.JsonArray Node;
        public JSONArray() { Node = new System.Text.Json.Nodes.JsonArray(); }
        public JSONArray(string json)
        {
            try { Node = System.Text.Json.Nodes.JsonNode.Parse(json) as System.Text.Json.Nodes.JsonArray ?? throw new JSONException("Value is not a JSONArray"); }
            catch (System.Text.Json.JsonException e) { throw new JSONException(e.Message); }
        }
        internal JSONArray(System.Text.Json.Nodes.JsonArray node) { Node = node; }
        public int Length() => Node.Count;
        public JSONObject GetJSONObject(int index) => Node[index] is System.Text.Json.Nodes.JsonObject o ? new JSONObject(o) : throw new JSONException("Value at " + index + " is not a JSONObject");
        public JSONArray GetJSONArray(int index) => Node[index] is System.Text.Json.Nodes.JsonArray a ? new JSONArray(a) : throw new JSONException("Value at " + index + " is not a JSONArray");
        public string GetString(int index) { var v = Node[index] ?? throw new JSONException("Value at " + index + " is null"); return v is System.Text.Json.Nodes.JsonValue jv && jv.TryGetValue<string>(out var s) ? s : v.ToJsonString(); }
        public int GetInt(int index) => (int)Node[index].GetValue<double>();
        public JSONArray Put(string value) { Node.Add(value); return this; }
        public JSONArray Put(int value) { Node.Add(value); return this; }
        public JSONArray Put(JSONObject value) { Node.Add(value.Node.DeepClone()); return this; }
        public override string ToString() => Node.ToJsonString();
    }
}
