/*
 * Holds the data that the shared "UiCommonView" screen is opened with: localization keys for one
 * or two description lines, confirm and cancel actions, and a layout type. The base context gets
 * the UI type that UIManager returns for that name.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ZendaRa {
    public class UiCommonViewContext : BaseContext {
        /// <summary>
        /// Each constructor overwrites this field, so it always refers to the most recently
        /// constructed context.
        /// </summary>
        public static UiCommonViewContext Instance;
        /// <summary>
        /// The one-key constructors set describe, and the two-key constructors set describe1 and
        /// describe2, so the fields of the other form stay null.
        /// </summary>
        public string describe;
        public string describe1;
        public string describe2;
        public UnityAction confirmEvent;
        public UnityAction cancelEvent;
        public UiLayoutType uType;
        public UiCommonViewContext(string describeKey, UnityAction confirmEvent, UnityAction cancelEvent, UiLayoutType uType) : base(Singleton<UIManager>.Instance.GetUIType("UiCommonView")) {
            Instance = this;
            this.describe = describeKey;
            this.confirmEvent = confirmEvent;
            this.cancelEvent = cancelEvent;
            this.uType = uType;
        }
        public UiCommonViewContext(string describe1Key, string describe2Key, UnityAction confirmEvent, UnityAction cancelEvent, UiLayoutType uType) : base(Singleton<UIManager>.Instance.GetUIType("UiCommonView")) {
            Instance = this;
            this.describe1 = describe1Key;
            this.describe2 = describe2Key;
            this.confirmEvent = confirmEvent;
            this.cancelEvent = cancelEvent;
            this.uType = uType;
        }
        /// <summary>
        /// This cancel-only form leaves confirmEvent null.
        /// </summary>
        public UiCommonViewContext(string describeKey, UnityAction cancelEvent, UiLayoutType uType) : base(Singleton<UIManager>.Instance.GetUIType("UiCommonView")) {
            Instance = this;
            this.describe = describeKey;
            this.cancelEvent = cancelEvent;
            this.uType = uType;
        }
        public UiCommonViewContext(string describe1Key, string describe2Key, UnityAction cancelEvent, UiLayoutType uType) : base(Singleton<UIManager>.Instance.GetUIType("UiCommonView")) {
            Instance = this;
            this.describe1 = describe1Key;
            this.describe2 = describe2Key;           
            this.cancelEvent = cancelEvent;
            this.uType = uType;
        }
    }
    
}
