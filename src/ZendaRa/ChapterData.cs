/*
 * Serializable row pairing a chapter number with a list of string entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class ChapterData {
        public string id;
        public int chapter;

        public List<string> chapterList;
    }
}
