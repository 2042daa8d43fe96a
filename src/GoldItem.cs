/*
 * Animates a pooled currency pickup from where it dropped to the gold or diamond counter in the
 * UI, then credits the player and returns itself to the pool. Init activates and places it; for
 * sky characters the flight starts after 0.05 seconds, while others first hop toward endPosition
 * with DOTween and start after flyWaitTime. Both flights ease toward the counter each frame and
 * end in GiveMoney, which, when giveMoney is set, updates the profile and DropPackManager totals
 * and posts a change notification.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class GoldItem : PoolObject
{
    private float flyWaitTime;
    private GameCashType cashType;
    private DropItem dropItem;
    private bool giveMoney;
    private Vector3 lerpPosition;
    public override void InitOnce() {
        base.InitOnce();
    }
    /// <summary>
    /// The flight target follows the cashType argument, while the amount and currency credited come
    /// from dropItem.
    /// </summary>
    public void Init(Vector3 startPosition,Vector3 endPosition, float flyWaitTime, GameCashType cashType, CharacterType characterType,DropItem dropItem,bool giveMoney) {
        this.flyWaitTime = flyWaitTime;
        this.cashType = cashType;
        this.dropItem = dropItem;
        this.giveMoney = giveMoney;
        gameObject.SetActive(true);
        transform.position = startPosition;
        if(characterType ==CharacterType.Sky){
            StartCoroutine(Fly_Sky());
        }else{
            // A hop of height 0.3 with one bounce over 0.5 seconds.
            transform.DOJump(endPosition,0.3f,1,0.5f,false);
            StartCoroutine(Fly_Ground());
        }
        
    }

    IEnumerator Fly_Sky() {
        lerpPosition = this.transform.position;
        yield return Yielders.GetWaitForSeconds(0.05f);
        if (cashType == GameCashType.DIAMOND) {
            // Each frame covers 15% of the remaining distance and stops within 2 units; from 10
            // units away that takes 10 frames, since 10 × 0.85^10 ≈ 1.97. The target is re-read
            // each frame, so a moving counter is followed.
            while ((lerpPosition - DropPackManager.Instance.UI_diamond.position).magnitude > 2) {
                lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_diamond.position, 0.15f);
                this.transform.position = lerpPosition;
                yield return null;
            }
            GiveMoney();
            this.gameObject.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
            yield break;
        }
        // Any cash type other than DIAMOND flies to the gold counter.
        while ((lerpPosition - DropPackManager.Instance.UI_gold.position).magnitude > 2) {
            lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_gold.position, 0.15f);
            this.transform.position = lerpPosition;
            yield return null;
        }
        GiveMoney();
        this.gameObject.SetActive(false);
        ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
    }

    IEnumerator Fly_Ground() {
        // Waiting lets the hop from Init play out before the item heads to the wallet from where
        // the hop left it.
        yield return Yielders.GetWaitForSeconds(flyWaitTime);
        lerpPosition = this.transform.position;
        if (cashType == GameCashType.DIAMOND) {
            while ((lerpPosition - DropPackManager.Instance.UI_diamond.position).magnitude > 2) {
                lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_diamond.position, 0.15f);
                this.transform.position = lerpPosition;
                yield return null;
            }
            GiveMoney();
            this.gameObject.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
            yield break;
        }
        while ((lerpPosition - DropPackManager.Instance.UI_gold.position).magnitude > 2) {
            lerpPosition = Vector3.Lerp(lerpPosition, DropPackManager.Instance.UI_gold.position, 0.15f);
            this.transform.position = lerpPosition;
            yield return null;
        }
        GiveMoney();
        this.gameObject.SetActive(false);
        ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
    }

    /// <summary>
    /// Hides and pools the item after 0.8 seconds without crediting anything.
    /// </summary>
    IEnumerator Hide() {
        yield return Yielders.GetWaitForSeconds(0.8f);
        this.gameObject.SetActive(false);
        ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
    }

    void GiveMoney() {
        // With giveMoney false the flight still plays but nothing is credited; a cash type that is
        // neither DIAMOND nor GOLD credits nothing either.
        if (giveMoney) {
            if (dropItem.cashType == GameCashType.DIAMOND) {
                // The profile and DropPackManager's total grow by the same amount, and listeners
                // hear of it through the notification.
                StrategyGameData.Instance.profile.Diamond+=dropItem.currency;
                DropPackManager.Instance.TotalDiamond += dropItem.currency;
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_DIAMOND,this,System.EventArgs.Empty);
            }
            if (dropItem.cashType == GameCashType.GOLD) {
                Debug.Log(dropItem.currency);
                StrategyGameData.Instance.profile.Gold+=dropItem.currency;
                DropPackManager.Instance.TotalGold += dropItem.currency;
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHANGE_GOLD, this, System.EventArgs.Empty);
            }
        }
    }
}
