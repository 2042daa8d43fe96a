/*
 * Shows a character's health as a bar fill plus floating "-n" or "+n" text. Each ChangeBlood
 * stores the new values and, after an optional delay, compares them with the last shown health,
 * then moves that baseline and updates the fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class BloodPanel : MonoBehaviour
{
    public HUDText hudText;
    public Image bloodBar;

    float lastTimeBlood;
    float currentBlood;
    float bloodMax;
    float lerp_fillAmount;

    Character character;
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void Init(Character character, float currentBlood, float bloodMax)
    {
        this.currentBlood = currentBlood;
        this.bloodMax = bloodMax;
        // The bar and the baseline of the first change start from the currentBlood passed in.
        lastTimeBlood = currentBlood;
        bloodBar.fillAmount = currentBlood / bloodMax;
        this.character = character;
    }

    /// <summary>
    /// 改变血量
    /// </summary>
    /// <param name="currentBlood">当前血量</param>
    /// <param name="bloodMax">血量上限</param>
    /// <param name="delayTime">延迟显示时间</param>
    public void ChangeBlood(float currentBlood, float bloodMax, float delayTime = 0)
    {
        // The fields change at once but are read only when the delay ends, so several calls within
        // one delay show their combined change a single time.
        this.currentBlood = currentBlood;
        this.bloodMax = bloodMax;
        StartCoroutine(ShowChangeBloodUI(delayTime));
    }

    private IEnumerator ShowChangeBloodUI(float delayTime)
    {
        yield return Yielders.GetWaitForSeconds(delayTime);
        // E.g. baseline 100 and current 69.5 show "-30" after truncation; a rise must exceed 1, so
        // 100 to 100.8 shows no text, though the baseline still moves.
        if (this.currentBlood < lastTimeBlood)
        {
            this.hudText.Add("-" + (int)(this.lastTimeBlood - this.currentBlood), 0, 0, 3f, false);
        }
        else if (this.currentBlood - this.lastTimeBlood > 1)
        {
            this.hudText.Add("+" + (int)(this.currentBlood - this.lastTimeBlood), 1, 0, 3f, false);
        }
        this.lastTimeBlood = this.currentBlood;
        bloodBar.fillAmount = currentBlood / bloodMax;
    }
}
