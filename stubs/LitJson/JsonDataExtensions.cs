// Stand-in for the two JsonData members of the game's customised LitJson that the NuGet LitJson 0.19.0 lacks: ValueAsObject and ValueAsString.
using System.Collections.Generic;

namespace LitJson
{
    public static class JsonDataExtensions
    {
        // The members of a JSON object, in document order.
        public static IDictionary<string, JsonData> ValueAsObject(this JsonData jd)
        {
            var result = new Dictionary<string, JsonData>();
            foreach (string key in jd.Keys) result[key] = jd[key];
            return result;
        }

        // A string value as is; any other value as its JSON text.
        public static string ValueAsString(this JsonData jd)
        {
            if (jd == null) return null;
            return jd.IsString ? (string)jd : jd.ToJson();
        }
    }
}
