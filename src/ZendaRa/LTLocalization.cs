using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Texts by key in the current language. The data is one TextAsset holding a JSON array with
    /// one object per language: {"LanguageType":"EN","1018":"Yes",...}.
    /// </summary>
    public static class LTLocalization
    {
        private const string DATA_PATH = "Localization/LTLocalization";

        private static Dictionary<LanguageType, LTLocalizationData> languageDictionary;

        /// <summary>
        /// The current language; English until set.
        /// </summary>
        public static LanguageType LanguageType { get; set; } = LanguageType.EN;

        /// <summary>
        /// A key missing from the current language gives the key itself.
        /// </summary>
        public static string GetText(string key)
        {
            if (languageDictionary == null)
            {
                Load();
            }
            LTLocalizationData data;
            string text;
            if (languageDictionary.TryGetValue(LanguageType, out data) && data.LanguageData.TryGetValue(key, out text))
            {
                return text;
            }
            Debug.LogWarning("LTLocalization: no text for key " + key + " in " + LanguageType);
            return key;
        }

        private static void Load()
        {
            languageDictionary = new Dictionary<LanguageType, LTLocalizationData>();
            TextAsset asset = Resources.Load<TextAsset>(DATA_PATH);
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                Debug.LogError("LTLocalization: no language data at " + DATA_PATH);
                return;
            }
            JsonData languages = JsonMapper.ToObject(asset.text);
            for (int i = 0; i < languages.Count; i++)
            {
                LTLocalizationData data = new LTLocalizationData();
                data.LanguageType = languages[i]["LanguageType"].ToString();
                data.FromJsonData(languages[i]);
                languageDictionary[(LanguageType)Enum.Parse(typeof(LanguageType), data.LanguageType)] = data;
            }
        }
    }
}
