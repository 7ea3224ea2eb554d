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
            // System.Text.Json parses strictly here, so text that Android's lenient JSON tokenizer
            // accepts, such as single-quoted strings or unquoted names, throws JSONException in
            // this stub.
            try { Node = System.Text.Json.Nodes.JsonNode.Parse(json) as System.Text.Json.Nodes.JsonObject ?? throw new JSONException("Value is not a JSONObject"); }
            catch (System.Text.Json.JsonException e) { throw new JSONException(e.Message); }
        }
        internal JSONObject(System.Text.Json.Nodes.JsonObject node) { Node = node; }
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
        public override string ToString() => Node.ToJsonString();
    }
}
