using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The gold lottery: a spin, paid in diamonds (price: global data "114"), draws a row of
/// Diamond2GoldData by its chance and gives a gold amount in that row's range; the strip stops on
/// the row and AcitivityConfirmView shows the gold.
/// </summary>
public class AcitivityView : BaseView
{
    /// <summary>
    /// Gold given by the last spin, shown by AcitivityConfirmView.
    /// </summary>
    public static int lastGold;

    private List<Diamond2GoldData> rows;
    private ScrollPanel scrollPanel;
    private ButtonDiamond spinBtn;

    public override void InitOnce()
    {
        rows = StrategyGameData.Instance.diamond2GoldDataConfig.diamond2GoldDataList;
        scrollPanel = transform.Find("bg/ScrollPanel").GetComponent<ScrollPanel>();
        scrollPanel.Init(rows.Count);
        foreach (ScrollPanelItem item in scrollPanel.containerRT.GetComponentsInChildren<ScrollPanelItem>())
        {
            item.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/UI/" + rows[item.Index].goldImageName);
        }
        scrollPanel.SetPosition(0);

        ZendaRaObject price = new ZendaRaObject();
        price.diamondNeed = (int)StrategyGameData.Instance.globalDataConfig.globalDataDictionary["114"].value;
        spinBtn = transform.Find("bg/Button_spin").GetComponent<ButtonDiamond>();
        spinBtn.Init(price, Spin);
    }

    /// <summary>
    /// Runs once the price is paid. The gold is given at once; the button is hidden while the
    /// strip turns.
    /// </summary>
    private void Spin()
    {
        int row = Draw();
        lastGold = Random.Range(rows[row].goldRandomMin, rows[row].goldRandomMax + 1);
        StrategyGameData.Instance.profile.Gold += lastGold;
        spinBtn.gameObject.SetActive(false);
        scrollPanel.DoScroll(delegate
        {
            spinBtn.gameObject.SetActive(true);
            if (gameObject.activeInHierarchy)
            {
                ContextManager.Instance.Push(new AcitivityConfirmContext());
            }
        }, Direction.Left, row);
    }

    /// <summary>
    /// A row drawn by the chances, which add up to 1; the last row takes what is left.
    /// </summary>
    private int Draw()
    {
        float r = Random.value;
        for (int i = 0; i < rows.Count - 1; i++)
        {
            r -= rows[i].chance;
            if (r < 0)
            {
                return i;
            }
        }
        return rows.Count - 1;
    }
}
