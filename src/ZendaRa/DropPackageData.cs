/*
 * Serializable package that groups several DropItem entries under one id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class DropPackageData {
        public string id;
        public List<DropItem> dropItemList;
    }
}
