// Replacement of XPlugin's JSON object: its indexer and ToString are handed on to Newtonsoft.Json.
namespace XPlugin.Data.Json
{
    public class JObject : Newtonsoft.Json.Linq.JObject
    {
    }
}
