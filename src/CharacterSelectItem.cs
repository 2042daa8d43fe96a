using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// One model of the home screen's character carousel; PlayerScrollHelper adds it to each model it
/// builds. The model's colliders are stripped, so Init gives it the box that taps hit.
/// </summary>
public class CharacterSelectItem : MonoBehaviour
{
    public SelectItemType itemType;
    public int sortId;
    public bool isUnlock;
    /// <summary>
    /// Position in the carousel's item list.
    /// </summary>
    public int ItemIndex { get; set; }

    public string CharacterId { get; private set; }

    public void Init(SelectItemType itemType, int itemIndex, int sortId, string characterId, bool isUnlock)
    {
        this.itemType = itemType;
        ItemIndex = itemIndex;
        this.sortId = sortId;
        CharacterId = characterId;
        this.isUnlock = isUnlock;
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, 1);
        box.size = new Vector2(2, 2);
    }

    /// <summary>
    /// The centred character shows its UI (Canvas/Image) and the others hide theirs.
    /// </summary>
    public void DisplayCurrentCharacterUi(int currentIndex)
    {
        foreach (CharacterSelectItem item in transform.parent.GetComponentsInChildren<CharacterSelectItem>())
        {
            item.SetUiActive(item == this);
        }
    }

    /// <summary>
    /// Hides this character's UI while the carousel moves away from it.
    /// </summary>
    public void HideOtherCharacterUi(int lastIndex)
    {
        SetUiActive(false);
    }

    private void SetUiActive(bool active)
    {
        transform.Find("Canvas/Image").gameObject.SetActive(active);
    }

    /// <summary>
    /// After delay seconds an unlocked character plays its attack once, then goes back to its idle.
    /// </summary>
    public IEnumerator CountAnimationStop(float delay)
    {
        if (!isUnlock)
        {
            yield break;
        }
        yield return new WaitForSeconds(delay);
        SkeletonAnimation[] skeletons = transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>();
        foreach (SkeletonAnimation skeleton in skeletons)
        {
            skeleton.loop = false;
            skeleton.AnimationName = "ATTACK0";
        }
        if (skeletons.Length > 0)
        {
            yield return new WaitForSpineAnimationComplete(skeletons[0].state.GetCurrent(0));
        }
        foreach (SkeletonAnimation skeleton in skeletons)
        {
            skeleton.loop = true;
            skeleton.AnimationName = "IDLE0";
        }
    }
}
