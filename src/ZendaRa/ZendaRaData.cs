/*
 * Serializable configuration records and a ScriptableObject asset that holds them: particles,
 * scenes and transitions, UI paths, fonts, audio clips and purchase products. Init publishes the
 * asset through the static Instance. It then rewrites each product's iapKey by prefixing the
 * application identifier and indexes the products by id. Instance and iapProductDataDictionary
 * stay null until Init has run, so Init must come before either is read.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
namespace ZendaRa
{
    [System.Serializable]
    public class DailyGiftInfo
    {
        public int day;
        public int coinCount;
    }
    /// <summary>
    /// Subclass of IapProduct, so alongside its gold and silver amounts it carries id, iapKey,
    /// price and priceTag.
    /// </summary>
    [System.Serializable]
    public class SpecialRewardInfo : IapProduct
    {
        public int gold;
        public int silver;
    }
    [System.Serializable]
    public class ParticleObject
    {
        public ParticleType particleType;
        public string path;
        public bool notDestroy;
    }
    [System.Serializable]
    public class SceneTypeToName
    {
        public SceneType sceneType;
        public string sceneName;
    }
    [System.Serializable]
    public class SceneTransition
    {
        public SceneTransitionType transitionType;
        public string prefabPath;
    }
    [System.Serializable]
    public class SceneTypeToSceneTransition
    {
        public SceneType sceneType;
        public SceneTransitionType transition;
    }
    [System.Serializable]
    public class SceneTransitionConfig
    {
        public SceneTypeToName[] sceneTypeToNameArray;
        public SceneTransition[] transitionArray;
        public SceneTypeToSceneTransition[] sceneToTransitionArray;
    }
    [System.Serializable]
    public class UIConfig
    {
        public string name;
        public string resoucePath;
    }
    [System.Serializable]
    public class FontObject
    {
        public FontType fontType;
        public Font font;
    }
    [System.Serializable]
    public class FontConfig
    {
        public Font defaultFont;
        public FontObject[] fontObjectArray;
    }
    [System.Serializable]
    public class WXPayConfig
    {
        public string appId;
        public string mchId;
        public string apiKey;
    }

    public class ZendaRaData : XJScriptableObject
    {
        /// <summary>
        /// Assigned in Init and null until that call.
        /// </summary>
        public static ZendaRaData Instance;
        public ParticleObject[] particleObjectArray;
        public ClaimTimerObject[] claimTimerArray;
        
        public SceneTransitionConfig sceneTransitionConfig;
        public PluginManagerConfig pluginManagerConfig;
        public UIConfig[] uiConfig;
        public FontConfig fontConfig;
        //In App Purchase
        public List<IapProduct> iapProductDataList;
        /// <summary>
        /// Unity does not serialize a Dictionary, so this map is rebuilt in Init from
        /// iapProductDataList, keyed by id.
        /// </summary>
        public Dictionary<string, IapProduct> iapProductDataDictionary;
        public List<AudioClip> toneAudioClipList;
        public List<AudioClip> musicAudioClipList;
        //For WX
        public WXPayConfig wxConfig;
        
        

        public override void Init()
        {
            Instance = this;
            for (int i = 0; i < iapProductDataList.Count; i++)
            {
                IapProduct data = iapProductDataList[i];
                // Not idempotent: with identifier com.x.y, key gems becomes com.x.y.gems, and a
                // second Init call prefixes it again.
                data.iapKey = Application.identifier + "." + data.iapKey;
            }

            // ToDictionary throws if two products share an id or an id is null.
            iapProductDataDictionary = iapProductDataList.ToDictionary(dd => dd.id, dd => dd);
        }
    }
}
