/*
 * Holds one language's key-to-text table. FromJsonData fills it from a JSON object, and ToString
 * writes it back as one flat JSON-style object with LanguageType as its first member, followed by
 * each entry.
 */
using System.Collections.Generic;
using LitJson;

namespace ZendaRa
{
    public class LTLocalizationData
    {
        public string LanguageType;
        public Dictionary<string, string> LanguageData = new Dictionary<string, string>();

        public override string ToString()
        {
            string result = "{\"LanguageType\":\"" + LanguageType + "\"";
            List<string> keys = new List<string>(LanguageData.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                string key = keys[i];
                result += ",\"" + key + "\":\"" + LanguageData[keys[i]] + "\"";
            }
            result += "}";
            return result;
        }

        public void FromJsonData(JsonData jd)
        {
            foreach (KeyValuePair<string, JsonData> item in jd.ValueAsObject())
            {
                // Dictionary.Add throws on an existing key, so refilling the same instance with
                // overlapping keys fails.
                LanguageData.Add(item.Key, item.Value.ValueAsString());
            }
        }
    }
}
