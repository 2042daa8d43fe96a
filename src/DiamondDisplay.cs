/*
 * Keeps a diamond label in step with the profile's Diamond count by refreshing on enable and
 * subscribing to diamondRefreshEvent. Clicking the button opens the coin purchase screen.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DiamondDisplay : MonoBehaviour
{
    public Text diamondText;
    public Button diamondBtn;

    void Start ()
    {
        //显示钻石
        Refresh(0);

        // Clearing the listeners first leaves the button with exactly one handler.
        diamondBtn.onClick.RemoveAllListeners();
        diamondBtn.onClick.AddListener(OnDiamondButtonClick);
    }

    void OnDiamondButtonClick()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        ContextManager.Instance.Push(new BuyCoinContext());
    }
    
    /// <summary>
    /// The gap argument is not read. The label always shows the profile's current total.
    /// </summary>
    public void Refresh(int gap)
    {
        if (diamondText != null)
        {
            diamondText.text = StrategyGameData.Instance.profile.Diamond.ToString();
        }
    }
    private void OnEnable()
    {
        Refresh(0);
        StrategyGameData.Instance.profile.diamondRefreshEvent += Refresh;
    }

    private void OnDisable()
    {
        if (StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.diamondRefreshEvent -= Refresh;
        }
    }
}
