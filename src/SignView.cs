/*
 * Builds one day item per sign-in entry once in InitOnce, then Refresh redraws the claimed marks
 * and the button label on each entry and after each claim. Progress lives only in the DailyGift
 * timer's ClaimCount, which the timer saves in PlayerPrefs, so the list cycles: claim n pays entry
 * n modulo the list length.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Daily sign-in: one item per day of signInDataList. Each claim gives the next day's gold and
/// diamonds; the DailyGift claim timer opens one claim a day.
/// </summary>
public class SignView : BaseView
{
    private ClaimTimerObject timer;
    private List<SignInData> days;
    private Transform dayParent;
    private Text claimText;

    public override void InitOnce()
    {
        timer = ClaimTimerHelper.Instance.GetClaimTimer(ClaimTimerType.DailyGift);
        days = StrategyGameData.Instance.signInDataList;
        dayParent = transform.Find("bg/days");
        GameObject dayPrefab = Resources.Load<GameObject>("View/Common/sign_day");
        for (int i = 0; i < days.Count; i++)
        {
            GameObject dayItem = GameObject.Instantiate(dayPrefab);
            dayItem.name = "day" + (i + 1);
            dayItem.transform.SetParent(dayParent, false);
            dayItem.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/UI/" + days[i].icon);
            dayItem.transform.Find("gold").GetComponent<Text>().text = days[i].goldCount.ToString();
            dayItem.transform.Find("diamond").GetComponent<Text>().text = days[i].diamondCount.ToString();
        }
        claimText = transform.Find("bg/Button_claim/Text").GetComponent<Text>();
        transform.Find("bg/Button_claim").GetComponent<Button>().onClick.AddListener(OnClickClaim);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    private void OnClickClaim()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Read before Claim, which raises ClaimCount: with 7 days and ClaimCount 8, this pays
        // entry 1, the second day.
        SignInData day = days[timer.ClaimCount % days.Count];
        if (!timer.Claim())
        {
            return;
        }
        StrategyGameData.Instance.profile.Gold += day.goldCount;
        StrategyGameData.Instance.profile.Diamond += day.diamondCount;
        Refresh();
    }

    /// <summary>
    /// Marks the days claimed in the current round of the list and labels the claim button.
    /// </summary>
    private void Refresh()
    {
        bool open = timer.CanClaim();
        // While closed, the last claim was today and still counts in its round: with 7 days and
        // ClaimCount 7, closed gives 6 % 7 + 1 = 7, all marked, while open gives 0, a fresh round.
        // ClaimCount 0 always reads open, so the subtraction never sees it.
        int claimed = open ? timer.ClaimCount % days.Count : (timer.ClaimCount - 1) % days.Count + 1;
        for (int i = 0; i < days.Count; i++)
        {
            dayParent.GetChild(i).Find("claimed").gameObject.SetActive(i < claimed);
        }
        claimText.text = LTLocalization.GetText(open ? "1111" : "1112");
    }
}
