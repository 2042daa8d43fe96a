/*
 * Shows the profile's Gold in a label and refreshes it on enable and on goldRefreshEvent while
 * enabled; clicking the coin button plays a click tone and pushes an AcitivityContext onto the
 * ContextManager.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class CoinDisplay : MonoBehaviour {
	
	public Text coinText;

	public Button coinBtn;

	void Start () {
		Refresh(0);

		coinBtn.onClick.RemoveAllListeners();

		coinBtn.onClick.AddListener(OnCoinButtonClick);
	}
	void OnCoinButtonClick()
	{
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());
	}
	/// <summary>
	/// gap is ignored; the int parameter lets this method subscribe to goldRefreshEvent.
	/// </summary>
	public void Refresh(int gap)
	{
        if (coinText != null)
        {
            coinText.text = StrategyGameData.Instance.profile.Gold.ToString();
        }
    }
    
    private void OnEnable()
    {
        Refresh(0);
        StrategyGameData.Instance.profile.goldRefreshEvent += Refresh;
    }
    
    private void OnDisable()
    {
        if(StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.goldRefreshEvent -= Refresh;
        }
    }
}
