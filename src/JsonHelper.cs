/*
 * Converts a Fish array to and from a JSON array of objects holding only the collected and isNew
 * flags, through JSONObject. fromJson builds one Fish per element, in order, so every other Fish
 * field keeps its default.
 */
using UnityEngine;


public class JsonHelper : MonoBehaviour
{
    public static Fish[] fromJson(string json)
    {
        JSONObject item = new JSONObject(json);
        int size = item.list.Count;
        Fish[] fishinfos = new Fish[size];
        for (int i = 0; i < size; i++)
        {
            JSONObject obj = item.list[i];
            Fish info = new Fish();
            info.collected = obj["collected"].b;
            info.isNew = obj["isNew"].b;
        

            fishinfos[i] = info;
        }
        return fishinfos;
    }

    public static string toJson(Fish[] fishs)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < fishs.Length; i++)
        {
            Fish f = fishs[i];
            JSONObject item = new JSONObject(JSONObject.Type.OBJECT);
            item.AddField("collected", f.collected);
            item.AddField("isNew", f.isNew);

            obj.Add(item);

        }
        return obj.ToString();
    }
}
