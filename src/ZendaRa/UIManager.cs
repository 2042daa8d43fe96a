/*
 * Singleton that, when first created, builds a name-to-UIType lookup and a font lookup from
 * ZendaRaData config, and keeps at most one live GameObject per UIType under the canvas tagged
 * "UIRoot". Init must run before GetSingleUI: it locates that canvas, clears the record of open
 * windows and destroys the canvas's existing children. GetSingleUI loads the prefab from Resources
 * and instantiates it on the first request, or when the recorded object was destroyed, and
 * otherwise returns the recorded one. DestroySingleUI destroys the object and drops its record. A
 * missed name lookup logs and returns null, and a missed font lookup logs and returns the
 * configured default font.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ZendaRa
{
    public class UIManager
    {
        public static UIManager Instance { get { return Singleton<UIManager>.Instance; } }
        /// <summary>
        /// 当前UICanvas
        /// </summary>
        private Transform _canvas;

        /// <summary>
        /// 当前打开的所有单窗口UI
        /// </summary>
        public Dictionary<UIType, GameObject> _UIDict = new Dictionary<UIType, GameObject>();
        /// <summary>
        /// 获取所有UIType
        /// </summary>
        public Dictionary<string, UIType> _UITypeDict = new Dictionary<string, UIType>();
        /// <summary>
        /// 获取所有UIFont
        /// </summary>
        public Dictionary<FontType, Font> _FontDict = new Dictionary<FontType, Font>();
      
		
    /// <summary>
        /// 私有构造函数:初始化数据
        /// </summary>
        private UIManager()
        {
            //初始化 UIType
            foreach (UIConfig config in ZendaRaData.Instance.uiConfig)
            {
                // When two configs share a name, the first one's UIType is kept and each later one
                // is only logged.
                if (_UITypeDict.ContainsKey(config.name))
                {
                    Debug.LogError("UI Name" + config.name + " Already Exists");
                }
                else
                {
                    _UITypeDict.Add(config.name, new UIType(config.resoucePath));
                }
            }
            //初始化FontObject
            foreach (FontObject item in ZendaRaData.Instance.fontConfig.fontObjectArray)
            {
                // Duplicate font types keep the first font; later ones are logged and skipped.
                if (_FontDict.ContainsKey(item.fontType))
                {
                    Debug.LogError("Font Type" + item.fontType + " Already Exists");
                }
                else
                {
                    _FontDict.Add(item.fontType, item.font);
                }
            }
        }

        /// <summary>
        /// 获得一个单窗口UI实例
        /// </summary>
        /// <param name="uiType">想要打开的窗口</param>
        /// <returns>当前类型的窗口</returns>
        public GameObject GetSingleUI(UIType uiType)
        {
            // A destroyed Unity object compares equal to null, so a window destroyed outside this
            // manager is created again instead of being returned dead.
            if (!_UIDict.ContainsKey(uiType) || _UIDict[uiType] == null)
            {
                //根据路径和名字创建UI
                GameObject go = MonoBehaviour.Instantiate(Resources.Load<GameObject>(uiType.Path));
                // Passing false keeps the prefab's local layout rather than its world position, so
                // the window fits the canvas.
                go.transform.SetParent(_canvas, false);
                go.name = uiType.Name;
                //添加到当前打开的UI记录中
                _UIDict.AddOrReplace(uiType, go);

                return go;
            }
            else
            {
                return _UIDict[uiType];
            }
        }

        /// <summary>
        /// 关闭一个单窗口UI的实例
        /// </summary>
        /// <param name="uiType"></param>
        public void DestroySingleUI(UIType uiType)
        {
            if (!_UIDict.ContainsKey(uiType))
            {
                return;
            }
            // The window was already destroyed elsewhere, so only the stale record is removed.
            if (_UIDict[uiType] == null)
            {
                _UIDict.Remove(uiType);
                return;
            }
            MonoBehaviour.Destroy(_UIDict[uiType]);
            _UIDict.Remove(uiType);
        }

        public UIType GetUIType(string name)
        {
            if (_UITypeDict.ContainsKey(name))
            {
                return _UITypeDict[name];
            }
            Debug.Log("The UIType :" + name + " not exists");
            return null;
        }

        public Font GetFont(FontType type)
        {
            if (_FontDict.ContainsKey(type))
            {
                return _FontDict[type];
            }
            Debug.Log("The FontType :" + type + " not set");
            // Missing font types fall back to the default font instead of null, so callers always
            // get some font when a default is set.
            return ZendaRaData.Instance.fontConfig.defaultFont;
        }

        public void Init()
        {
            _UIDict.Clear();
            _canvas = GameObject.FindWithTag("UIRoot").transform;
            foreach (Transform t in _canvas)
            {
                // Destroy takes effect at the end of the frame, so these children still exist
                // until then.
                MonoBehaviour.Destroy(t.gameObject);
            }
        }
    }
}
