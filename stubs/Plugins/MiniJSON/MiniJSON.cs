// Stand-in for the MiniJSON helper: jsonEncode hands the value (Hashtable, IDictionary, IList, …) to System.Text.Json.
public static class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return System.Text.Json.JsonSerializer.Serialize(json);
    }
}
