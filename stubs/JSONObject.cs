// Stand-in for the JSONObject library: only the members JsonHelper calls, with the parsing and
// writing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json.Nodes;

public class JSONObject
{
    public enum Type { OBJECT, ARRAY }

    readonly JsonNode node;

    public List<JSONObject> list = new List<JSONObject>();

    JSONObject(JsonNode node)
    {
        this.node = node;
        if (node is JsonArray array)
        {
            foreach (JsonNode item in array) list.Add(new JSONObject(item));
        }
    }

    public JSONObject(string json) : this(JsonNode.Parse(json)) { }

    public JSONObject(Type type) : this(type == Type.ARRAY ? new JsonArray() : (JsonNode)new JsonObject()) { }

    /// <summary>A missing key gives null, as in the library.</summary>
    public JSONObject this[string key] => node[key] == null ? null : new JSONObject(node[key]);

    public bool b => node.GetValue<bool>();

    public void AddField(string name, bool value) => node[name] = value;

    public void Add(JSONObject item)
    {
        node.AsArray().Add(item.node);
        list.Add(item);
    }

    public override string ToString() => node.ToJsonString();
}
