/*
 * Shows the profile's AdsCount in a label and refreshes it on enable and on AdsFinishedEvent while
 * enabled; the ad button's callback adds one to the count, posts WATCHADS_END and refreshes the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AdsDisplay : MonoBehaviour {

	public Text coinText;
	public AdsButton watchAdsBtn;
	
	private void Start()
	{
		Refresh ();
        // The count is incremented before the post, so WATCHADS_END listeners read the new value.
        watchAdsBtn.Init(delegate { StrategyGameData.Instance.profile.AdsCount += 1; Singleton<XJEventManager>.Instance.PostNotification(XJEventType.WATCHADS_END, this, EventArgs.Empty); Refresh(); });
	}

	public void Refresh()
	{
        if (coinText != null)
        {
            coinText.text = StrategyGameData.Instance.profile.AdsCount.ToString();
        }
    }
    
    private void OnEnable()
    {
        Refresh();
        StrategyGameData.Instance.profile.AdsFinishedEvent += Refresh;
    }
    
    private void OnDisable()
    {
        if(StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.AdsFinishedEvent -= Refresh;
        }
    }
}
