/*
 * Carries a guide step as event arguments: an id, the name of a GameObject to point at, and
 * optionally the full GuideData. The GuideData constructor reads ID and AreaName from it, so a
 * null argument throws; the other constructors leave guideData null.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
public class GuideEvent : System.EventArgs {
    private string guideId;
    private string guideGameObj;
    public GuideData guideData;
    /// <summary>
    /// 引导ID
    /// </summary>
    public string GuideId {
        get {
            return guideId;
        }
    }

    /// <summary>
    /// 指引GameObj
    /// </summary>
    public string GuideGameObj {
        get {
            return guideGameObj;
        }
    }
    public GuideEvent(string guideId) {
        this.guideId = guideId;
    }

    public GuideEvent(string guideId, string guideGameObj) {
        this.guideId = guideId;
        this.guideGameObj = guideGameObj;
    }
    public GuideEvent(GuideData guidedata) {
        this.guideData = guidedata;
        this.guideId = guideData.ID;
        this.guideGameObj = guideData.AreaName;
    }
}
