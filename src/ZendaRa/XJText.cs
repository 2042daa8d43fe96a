/*
 * Localises a UI Text once. It loads the string for textKey from LTLocalization and applies the
 * font, colour and scale of the first languageToFontArray entry for the current language, falling
 * back to the default font in ZendaRaData. Later Reset or SetValue calls reload only the string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ZendaRa;

namespace ZendaRa
{
    public class XJText : MonoBehaviour
    {
        public int textKey = 0;

        public List<LanguageToFont> languageToFontArray = new List<LanguageToFont>();
        private Color fontColor;
        private Text text;

        private bool isInit = false;

        void Start()
        {
            Init();
        }

        void Init()
        {
            // After one full run, the font, colour and scale stay as first chosen, even if the
            // language changes later.
            if (isInit)
            {
                return;
            }
            text = GetComponent<Text>();
            LanguageType currentLanguage = LTLocalization.LanguageType;

            Font font = null;
            // Starts from the Text's own colour, which is kept when the entry sets
            // useDefaultFontColor or when no entry matches.
            fontColor = text.color;
    

            text.text = LTLocalization.GetText(textKey + "");

            for (int i = 0; i < languageToFontArray.Count; i++)
            {
                if (currentLanguage == languageToFontArray[i].languageType)
                {
                    font = Singleton<UIManager>.Instance.GetFont(languageToFontArray[i].fontType);
                    if (!languageToFontArray[i].useDefaultFontColor)
                    {
                        fontColor = languageToFontArray[i].fontColor;
                    }
                    // Scale is set from one rather than multiplied onto the current scale.
                    transform.localScale = Vector3.one;
                    transform.localScale = transform.localScale * languageToFontArray[i].scalefactor;
                    break;
                }
            }

            // Falls back to the default font. If ZendaRaData.Instance is null, font stays null and
            // is still assigned.
            if (font == null)//如果没有定义字体,就用默认字体
            {
                if (null != ZendaRaData.Instance)
                {
                    font = ZendaRaData.Instance.fontConfig.defaultFont;
                    if (font == null)
                    {
                        // Returning here leaves isInit false, so the next SetValue retries the
                        // whole setup.
                        Debug.LogError("Default font not set!");
                        return;
                    }
                }
            }

            text.font = font;
            text.color = fontColor;
            isInit = true;
        }

        /// <summary>
        /// Unity also calls a parameterless Reset in the editor when the component is reset.
        /// </summary>
        public void Reset()
        {
            SetValue();
        }

        public void Reset(int key)
        {
            if (key != textKey)
            {
                textKey = key;
            }
            SetValue();
        }

        public void SetValue()
        {
            Init();
            text.text = LTLocalization.GetText(textKey + "");
        }

    }
}
