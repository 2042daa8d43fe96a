using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Lazily created singleton that pulls a pooled FloatTextItem for every call; the item positions
/// and recycles itself.
/// </summary>
public class FloatText 
{
  
    private static FloatText Instance;//文字显示提示提供Add方法调用

    public static FloatText getInstance()
    {
        if(Instance == null)
        {
            Instance = new FloatText();
        }
        return Instance;
    }


    /// <summary>
    /// The private constructor forces all access through getInstance.
    /// </summary>
    private FloatText() { }

    //参数：字符串，位置，方向（向左，向右，向上）
    public void Add(string text, Vector3 position, FloatDirection floatDirection = FloatDirection.RIGHT)
    {
        //将漂浮的UI文字加载出来并放在canvas之下，FloatTextItem脚本控制显示方式
        GameObject floatText = ResourceManager.Instance.GetObjectFromPool(FloatTextItem.prefabPath, true);
        floatText.GetComponent<FloatTextItem>().Add(text, position, floatDirection);
    }

    /// <summary>
    /// Uses the item's current time, colour and scale, which may still be set by an earlier call on
    /// the same pooled object.
    /// </summary>
    public void Add(string text, Transform parent, Vector3 localPosition)
    {
        GameObject floatText = ResourceManager.Instance.GetObjectFromPool(FloatTextItem.prefabPath, true);
        floatText.GetComponent<FloatTextItem>().Add(text, parent, localPosition);
    }

    //带颜色、时长和缩放的浮动文字
    public void Add(string text, Transform parent, Vector3 localPosition, Color color, float time = 2, float scaleFactor = 1)
    {
        // Sets time, colour and scale on the item and leaves them there, so later calls that reuse
        // this pooled object inherit them.
        GameObject floatText = ResourceManager.Instance.GetObjectFromPool(FloatTextItem.prefabPath, true);
        floatText.GetComponent<FloatTextItem>().Add(text, parent, localPosition, color, time, scaleFactor);
    }

}

public class GoldPanel : MonoBehaviour
{
    //金币文字
    public Text goldText;
    //金币的动态效果
    public HUDText tip;
    //金币的UI动画
    public Animator goldAnimator;
    private float oldGold;
    private float newGold;

    private int oldGoldInt;
    private int newGoldInt;

    private float time;
    private bool play;
    private int goldChange;
    private float delta;

    /// <summary>
    /// Shows a +N or -N tip and then counts the label toward newGold over 0.5 s. A gain uses font 0
    /// and effect 0; a loss or no change uses font 0 and effect 1.
    /// </summary>
    public void Play(int oldGold, int newGold)
    {
        this.oldGold = oldGold;
        this.newGold = newGold;
        this.oldGoldInt = oldGold;
        // goldChange is signed; it is negative for a loss.
        this.goldChange = newGold - oldGold;
        delta = 0;
        tip.gameObject.SetActive(true);
        if (newGold > oldGold)
        {
            tip.Add("+" + (newGold - oldGold), 0, 0, 3, true);
        }
        else
        {
            tip.Add("-" + (oldGold - newGold), 0, 1, 3, true);
        }

        goldAnimator.Play("BeBig");

        this.time = 0;
        this.play = true;
    }
    
    void Awake ()
    {
        tip.gameObject.SetActive(false);

    }


    /// <summary>
    /// Syncs the label and both values to the profile without animating; call it before the first
    /// Play.
    /// </summary>
    public void Init()
    {
        this.newGoldInt = StrategyGameData.Instance.profile.Gold;
        this.newGold = this.newGoldInt;
        this.oldGold = this.newGold;

        this.goldText.text = StrategyGameData.Instance.profile.Gold.ToString();
    }

    //时间 变化
    void Update()
    {
        time += Time.deltaTime;

        //如果动画播放中
        if (play)
        {
            // After 0.5 s the label snaps to the real profile gold, so rounding during the lerp
            // never stays on screen; the tip hides and the play ends after 0.7 s.
            if (time > 0.5f)
            {
                oldGold = newGold;
                this.oldGoldInt = StrategyGameData.Instance.profile.Gold;
                goldText.text = oldGoldInt.ToString();
                if (time > 0.7f)
                {
                    tip.gameObject.SetActive(false);
                    play = false;
                }
            }
            else
            {
                int value = StrategyGameData.Instance.profile.Gold;
                // Below 999999 the label eases by 10% of the remaining gap per frame: from 100
                // toward 200 it shows 110, then 119, and so on.
                if (value < 999999)
                {
                    oldGold = Mathf.Lerp(oldGold, newGold, 0.1f);
                    oldGoldInt = (int)oldGold;
                    goldText.text = oldGoldInt.ToString();
                    tip.gameObject.SetActive(true);
                }
                else
                {
                    // Large totals step linearly instead: goldChange * dt / 0.5 per frame, e.g. goldChange
                    // 1000 at dt 0.02 adds 40 a frame, reaching the full change in about 0.5 s.
                    delta += goldChange / (0.5f / Time.deltaTime);
                    // Counts up from gold minus goldChange, the value before the change.
                    oldGoldInt = (int)(StrategyGameData.Instance.profile.Gold - goldChange + delta);
                    goldText.text = oldGoldInt.ToString();
                    tip.gameObject.SetActive(true);
                }
            }
        }
    }
}
