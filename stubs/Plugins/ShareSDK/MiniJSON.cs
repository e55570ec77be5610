// Stand-in for the MiniJSON helper shipped with ShareSDK: encodes tables, lists and values as JSON text, through Newtonsoft.Json.
using Newtonsoft.Json;

namespace cn.sharesdk.unity3d
{
    public class MiniJSON
    {
        // As in MiniJSON, null is returned when the value cannot be encoded.
        public static string jsonEncode(object json)
        {
            try
            {
                return JsonConvert.SerializeObject(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
