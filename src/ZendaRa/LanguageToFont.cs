/*
 * Serializable setting that XJText looks up by language to choose a font, an optional colour and a
 * scale.
 */
using UnityEngine;

namespace ZendaRa
{
    [System.Serializable]
    public class LanguageToFont
    {
        public LanguageType languageType;
        public FontType fontType;

        public Color fontColor;
        public bool useDefaultFontColor;
        public float scalefactor = 1;

    }
}
