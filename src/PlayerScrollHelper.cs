/*
 * Builds a looping horizontal carousel of character display models under this transform and
 * handles swipe, tap and tutorial-guide selection on it. LoadObjects creates a display-only copy
 * of each shown character prefab, puts unlocked before locked, and lays them out in a ring around
 * index 0. Each frame, Update wraps items that leave the minShift..maxShift range to the other
 * end. It turns drags and taps into tweened moves of this whole transform by whole slots, or into
 * pushed UI contexts, then scales and lowers each item by its distance from world x = 0. When a
 * move finishes, its callback snaps the position, recomputes CurrentSelectIndex from it and
 * refreshes that item's UI; moveComplete blocks new moves while a tween runs. TeamCosplay swaps an
 * upgraded character's model in place, and GuideUse answers guide events with the same moves or
 * context pushes.
 */
using System; using System.Collections; using System.Collections.Generic; using DG.Tweening; using Spine.Unity; using UnityEngine; using UnityEngine.EventSystems; using UnityEngine.UI; using System.Linq; using System.Runtime.InteropServices; using ZendaRa; using ZendaRa.StrategyGameKit; public class PlayerScrollHelper : MonoBehaviour { 
	/// <summary>
	/// minMoveGap is in screen pixels, itemHorizontalSpace is the slot width in world units. An
	/// item within 35 units of world x = 0 gets scale 1.5 × (1 − d/35) and local y −1.8 × clamp(1.1
	/// − 2d/35, 0, 1). At d = 0 that is 1.5 and −1.8, at d = 3.5 it is 1.35 and −1.62, at d = 7 it
	/// is 1.2 and −1.26, so the centred item is the largest and the lowest.
	/// </summary>
	private float minMoveGap = 50; private float itemHorizontalSpace = 3.5f; private bool moveComplete = true; private float maxScaleDistance = 35f; private float scaleFactor = 1.5f; private float lowPositionY = -1.8f; private float moveDuration = 0.5f; 
	/// <summary>
	/// itemList holds the display order, unlocked items by sortId followed by locked items by
	/// sortId; currentSelectIndex indexes it and is recomputed from this transform's x after every
	/// move.
	/// </summary>
	private List<CharacterData> characterDataList; private List<CharacterSelectItem> itemList; private List<CharacterSelectItem> itemUnlockList; private List<CharacterSelectItem> itemLockList; private int currentSelectIndex; public int CurrentSelectIndex { get { return currentSelectIndex; } set { currentSelectIndex = value; } } 	
	/// <summary>
	/// Wrap limits for item world x. Note that -itemList.Count / 2 divides the negated count,
	/// truncating toward zero. With 5 items this gives −2 × 3.5 = −7 and 2 × 3.5 = 7; with 4 items
	/// it gives −7 and (2 − 1) × 3.5 = 3.5, matching the slots laid out by LoadObjects.
	/// </summary>
	private float minShift, maxShift; 
	/// <summary>
	/// lastPosition and lastTime mark where and when the current drag step started; mouseDownTime
	/// and mouseDownPos mark the press, which the release code uses to tell a tap from a slide.
	/// </summary>
	private Vector3 lastPosition; private float lastTime; private int lastSelectIndex; private CharacterSelectItem lastSelectItem; private float slideTime; private float mouseDownTime; private Vector3 mouseDownPos; private bool isSlide; private bool isClick;
	/// <summary>
	/// GuideUse receives guide block events only while this component is enabled; OnDisable removes
	/// the listener.
	/// </summary>
	private void OnEnable() { Singleton<XJEventManager>.Instance.AddListener(XJEventType.GUIDE_EVENT_BLOCK, new EventHandler(GuideUse)); }
	/// <summary>
	/// 不可见，卸掉
	/// </summary>
	private void OnDisable() { Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.GUIDE_EVENT_BLOCK, new EventHandler(GuideUse)); }
	private void Start() { 
		// LoadObjects must run first because GetCurrentIndex and UnlockOrUpgrade read itemList;
		// the selection then starts at index 0, which LoadObjects places at x 0.
		LoadObjects(); GetCurrentIndex(); UnlockOrUpgrade(); StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(0)); 
		if (GuideManager.GuideStarts) { 
			// The static flag is cleared before the guide starts, so a later Start does not start
			// it again; GuideStart waits one frame and then starts guide "11001".
			GuideManager.GuideStarts = false;
			StartCoroutine(GuideStart()); 
		} } private IEnumerator GuideStart() { yield return null; GuideManager.Instance.OnGuideStart(0, new GuideEvent("11001")); } public void LoadObjects() {

		// The three lists are recreated on each call, while models are added as children of this
		// transform.
		itemList = new List < CharacterSelectItem > (); itemUnlockList = new List < CharacterSelectItem > (); itemLockList = new List < CharacterSelectItem > ();
		
		characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
		// sum counts models across both loops and becomes the first Init argument, so it follows
		// config order; the display position is assigned later through ItemIndex.
		int sum = 0; for (int i = 0; i < characterDataList.Count; i++) { 
			if (characterDataList[i].Unlock && characterDataList[i].isMianViewDisplay) { 
				// Unlocked characters use Level + 1 as the shown level. From 2 upward the skin
				// comes from the grow entry keyed by Id plus the level as three digits (Level 2 →
				// 3 → Id + "003"); otherwise the skin is "1". The skin is written on the loaded
				// prefab before Instantiate so the copy starts with it, and both branches write it
				// because the prefab itself keeps the value.
				GameObject prefab = Resources.Load("Prefab/Character/" + characterDataList[i].resourceFileName) as GameObject;		int currentLevel = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterDataList[i].Id].Level + 1; string levelCode = currentLevel.ToString("D3"); var prefabSkeletons = prefab.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>(); if (currentLevel >= 2) { var skeletonName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterDataList[i].Id + levelCode].skeletonName; for (int j = 0; j < prefabSkeletons.Length; j++) { prefabSkeletons[j].initialSkinName = skeletonName; } } else { for (int j = 0; j < prefabSkeletons.Length; j++) { prefabSkeletons[j].initialSkinName = "1"; } }
				// 生成新对象并设置父类 
				var model = GameObject.Instantiate(prefab); model.transform.SetParent(this.transform); var skeletons = model.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>(); for (int j = 0; j < skeletons.Length; j++) { skeletons[j].AnimationName = "IDLE0"; } model.transform.Find("Canvas/DebugLog").gameObject.SetActive(false);
				// Strips movement, AI, attack, hurt box, animation bridge and skeleton utility
				// components and the child 2D colliders so the copy only displays; Unity's Destroy
				// takes effect at the end of the frame.
				GameObject.Destroy(model.GetComponent<IdleMovement>()); GameObject.Destroy(model.GetComponent<DeathMovement>()); GameObject.Destroy(model.GetComponent<DamageMovement>()); GameObject.Destroy(model.GetComponent<DodgeMovement>()); GameObject.Destroy(model.GetComponent<GroundMovement>()); GameObject.Destroy(model.GetComponent<ZendaRa.StrategyGameKit.Character>()); GameObject.Destroy(model.GetComponent<BlastUpMovement_Common>()); GameObject.Destroy(model.GetComponent<AI_Mx100>()); GameObject.Destroy(model.GetComponent<Attacks_Mx100>()); GameObject.Destroy(model.transform.Find("Skeleton").GetComponent<CharacterHurtBox>()); GameObject.Destroy(model.transform.Find("Skeleton").GetComponent<AnimationBridge>()); GameObject.Destroy(model.transform.Find("Skeleton").GetComponent<SkeletonUtility>()); var hurtboxColliders = model.transform.GetComponentsInChildren < Collider2D > (); foreach (Collider2D col in hurtboxColliders) { Destroy(col); }
				// 创建对象数据、随排序Id存储
				var item = model.AddComponent < CharacterSelectItem > (); item.Init(SelectItemType.Character, sum, characterDataList[i].MainViewSortId, characterDataList[i].Id, true); itemUnlockList.Add(item);
				// 数据关联
				MeshRenderer[] meshRenderers = new MeshRenderer[skeletons.Length]; 
				// The first two skeleton renderers get sorting orders 0 and 1; any further ones
				// get −1 and draw behind them.
				for (int j = 0; j < meshRenderers.Length; j++) { meshRenderers[j] = skeletons[j].GetComponent < MeshRenderer > (); meshRenderers[j].sortingOrder = j; if (j > 1) { meshRenderers[j].sortingOrder = -1; } }
				sum++; } } for (int i = 0; i < characterDataList.Count; i++) { 
			// Locked characters use Level itself, without + 1, for the skin lookup.
			if (!characterDataList[i].Unlock && characterDataList[i].isMianViewDisplay) { GameObject prefab = Resources.Load("Prefab/Character/" + characterDataList[i].resourceFileName) as GameObject; int currentLevel = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterDataList[i].Id].Level; string levelCode = currentLevel.ToString("D3"); var prefabSkeletons = prefab.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>(); if (currentLevel >= 2) { var skeletonName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterDataList[i].Id + levelCode].skeletonName; for (int j = 0; j < prefabSkeletons.Length; j++) { prefabSkeletons[j].initialSkinName = skeletonName; } } else { for (int j = 0; j < prefabSkeletons.Length; j++) { prefabSkeletons[j].initialSkinName = "1"; } }
				// Locked models play "IDLE2", while unlocked ones play "IDLE0".
				var model = GameObject.Instantiate(prefab); model.transform.SetParent(this.transform); var skeletons = model.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>(); for (int j = 0; j < skeletons.Length; j++) { skeletons[j].AnimationName = "IDLE2"; } model.transform.Find("Canvas/DebugLog").gameObject.SetActive(false);
				GameObject.Destroy(model.GetComponent<IdleMovement>()); GameObject.Destroy(model.GetComponent<DeathMovement>()); GameObject.Destroy(model.GetComponent<DamageMovement>()); GameObject.Destroy(model.GetComponent<DodgeMovement>()); GameObject.Destroy(model.GetComponent<GroundMovement>()); GameObject.Destroy(model.GetComponent<ZendaRa.StrategyGameKit.Character>()); GameObject.Destroy(model.GetComponent<BlastUpMovement_Common>()); GameObject.Destroy(model.GetComponent<AI_Mx100>()); GameObject.Destroy(model.GetComponent<Attacks_Mx100>()); GameObject.Destroy(model.transform.Find("Skeleton").GetComponent<CharacterHurtBox>()); GameObject.Destroy(model.transform.Find("Skeleton").GetComponent<AnimationBridge>()); GameObject.Destroy(model.transform.Find("Skeleton").GetComponent<SkeletonUtility>()); var hurtboxColliders = model.transform.GetComponentsInChildren < Collider2D > (); foreach (Collider2D col in hurtboxColliders) { Destroy(col); }
				// Locked items are initialised with false as the unlock flag.
				var item = model.AddComponent < CharacterSelectItem > (); item.Init(SelectItemType.Character, sum, characterDataList[i].MainViewSortId, characterDataList[i].Id, false); itemLockList.Add(item);
				MeshRenderer[] meshRenderers = new MeshRenderer[skeletons.Length]; 
				for (int j=0; j < meshRenderers.Length; j++) { meshRenderers[j] = skeletons[j].GetComponent < MeshRenderer > (); meshRenderers[j].sortingOrder = j; if (j > 1) { meshRenderers[j].sortingOrder = -1; } }
				// After both sorts, itemList becomes unlocked then locked, and each item's
				// ItemIndex is set to its list position. The last Count/2 items go left of the
				// origin: with 5 items, indices 0, 1, 2 sit at x 0, 3.5, 7 and indices 3, 4 at −7,
				// −3.5, forming a ring centred on index 0.
				sum++; } } itemUnlockList.Sort((x, y) => x.sortId.CompareTo(y.sortId)); itemLockList.Sort((x, y) => x.sortId.CompareTo(y.sortId));
		// 添加没解锁的，排在已解锁之后
		for (int i = 0; i < itemUnlockList.Count; i++) { itemList.Add(itemUnlockList[i]); } for (int i = 0; i < itemLockList.Count; i++) { itemList.Add(itemLockList[i]); }
		// 显示及角色数据缩小
		int half = itemList.Count / 2; for (int i = 0; i < itemList.Count; i++) { itemList[i].ItemIndex = i; itemList[i].transform.Find("Canvas/Image").gameObject.SetActive(true); if (i >= itemList.Count - half) { itemList[i].transform.localPosition = new Vector3((i - itemList.Count) * itemHorizontalSpace, 0, 0); } else { itemList[i].transform.localPosition = new Vector3(i * itemHorizontalSpace, 0, 0); } }
		// 计算最大小位置
		if (itemList.Count % 2 == 0) { minShift = -itemList.Count / 2 * itemHorizontalSpace; maxShift = (itemList.Count / 2 - 1) * itemHorizontalSpace; } else { minShift = -itemList.Count / 2 * itemHorizontalSpace; maxShift = itemList.Count / 2 * itemHorizontalSpace; } } 
	/// <summary>
	/// While the main menu blocks raycasts or a guide view exists, Update returns at once, skipping
	/// wrapping, input and scaling alike.
	/// </summary>
	void Update() {
		// 暂停拖拽
		if (HomeSceneMainMenuView.Instance != null) { if (HomeSceneMainMenuView.Instance.isStopRaycast || GuideView_.Instance != null) { return; } }
		// 超出显示范围时，放前
		for (int i = 0; i < itemList.Count; i++) {
			int index;
			// Wrapping compares world x, so it reacts to this transform's movement. Example with 5
			// items after the parent moves +3.5: item 2 is at 10.5 > 7, so it is placed 3.5 left
			// of item 3 (at −3.5), giving −7; y and z are kept.
			if (itemList[i].transform.position.x < minShift)
			{ index = i == 0 ? itemList.Count - 1 : i - 1; itemList[i].transform.position = new Vector3(itemList[index].transform.position.x + itemHorizontalSpace, itemList[i].transform.position.y, itemList[i].transform.position.z); }
			else if (itemList[i].transform.position.x > maxShift)
			{ index = i == itemList.Count - 1 ? 0 : i + 1; itemList[i].transform.position = new Vector3(itemList[index].transform.position.x - itemHorizontalSpace, itemList[i].transform.position.y, itemList[i].transform.position.z); } }
		// 滑动判定
		if (Input.GetMouseButtonDown(0)) {
			// Pressing records the start of both the drag step and the tap test.
			lastPosition = Input.mousePosition; lastTime = Time.time; mouseDownTime = Time.time; mouseDownPos = Input.mousePosition;
			// 按下时，判定是否选中
			if (moveComplete) {
				// 射线检测
				var worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition); var hits = Physics2D.OverlapPointAll((Vector2)worldPoint); if (hits.Length > 0) { for (int i = 0; i < hits.Length; i++) { var checkItem = hits[0].GetComponent < CharacterSelectItem > (); lastSelectItem = checkItem; } } } } else if (Input.GetMouseButton(0)) { var gap = Mathf.Abs(Input.mousePosition.x - lastPosition.x);
			// A drag step fires once the pointer has moved more than 50 px horizontally since
			// lastPosition and no move is running; setting moveComplete to false blocks further
			// steps until the tween ends.
			if (gap > minMoveGap && moveComplete == true) {
				moveComplete = false;
				var speed = gap / Mathf.Abs(Time.time - lastTime);
				// 方向
				var direction = Input.mousePosition.x > lastPosition.x ? 1 : - 1;
				// Speed is in pixels per second, cast to int before dividing by 200. For example,
				// 120 px in 0.1 s gives 1200 → 6, clamped to 3 slots; 60 px in 0.5 s gives 120 →
				// 0, raised to 1 slot.
				int moveCount = (int)speed / 200; int move = direction * Mathf.Clamp(moveCount, 1, 3);
				// 选项Mesh移动
				BgModelMove.Instance.ModelMove(-move);
				// The current item's UI is hidden before the carousel leaves it.
				itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex);
				// Tweens this transform by move × 3.5 over 0.5 s. A positive move shifts items
				// right, so from index 0 a move of +1 centres the item at −3.5, index 4 of 5.
				transform.DOMoveX(transform.position.x + move * itemHorizontalSpace, moveDuration).OnComplete( () => {
					// The cast truncates x toward zero to a whole slot, and the index is the
					// negated slot count modulo Count, made non-negative. Example with 5 items: x
					// = 7 → −2 % 5 = −2 → 3; item 3 sits at local −7, so it is at world 0.
					moveComplete = true; transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0); int index = (int)(-transform.position.x / itemHorizontalSpace) % itemList.Count; if (index < 0) { index += itemList.Count; }
					CurrentSelectIndex = index; lastSelectIndex = CurrentSelectIndex;
					UnlockOrUpgrade();
					// The count-animation coroutine runs only for unlocked items.
					if (itemList[CurrentSelectIndex].isUnlock) { StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1f)); }
					// lastPosition is reset when the move ends, so the next drag step is measured
					// from where the pointer is then.
					lastPosition = Input.mousePosition; }
				);
				// lastTime is reset when the step starts, so the next speed's time span begins
				// here.
				lastTime = Time.time;
			} } else if (Input.GetMouseButtonUp(0)) {
			// 滑动时间，滑动距离
			slideTime = Mathf.Abs(Time.time - mouseDownTime);
			var slideGap = Mathf.Abs(Input.mousePosition.x - mouseDownPos.x);
			if (slideTime > 0.2f) { isSlide = true; } else { isSlide = false; }
			if (slideGap > 1) { isClick = false; }else { isClick = true; }
			{ 
				var worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
				// Only the first overlap hit is used, because the loop breaks after one pass. For
				// a non-centred tap, range = (centre x − tapped x) / 3.5 in local space: a tap one
				// slot right gives −1, so move = −1 and the items shift left to centre it. A range
				// outside the ±1 or ±2 windows gives move 0, which still tweens by nothing, snaps
				// and refreshes.
				var hits = Physics2D.OverlapPointAll((Vector2)worldPoint); if (hits.Length > 0) { for (int i = 0; i < hits.Length; i++) { var checkItem = hits[i].GetComponent < CharacterSelectItem > (); lastSelectItem = checkItem;
						// 点击角色
						if (checkItem != null && checkItem.itemType == SelectItemType.Character && lastSelectItem == checkItem && ! isSlide && isClick && moveComplete) {
							// 解锁或者强化UI显示
							if (checkItem.ItemIndex == currentSelectIndex) {
								// Tapping the centred item checks the unlock flag in the config
								// dictionary, not the item's own flag. An unlocked character opens
								// the upgrade context with TeamCosplay as its callback; a locked
								// one opens the unlock context.
								if (StrategyGameData.Instance.characterDataConfig.characterDataDictionary[checkItem.CharacterId].Unlock) { Singleton < ContextManager >.Instance.Push( new UpgradePlayerContext(checkItem, TeamCosplay) ); } else { Singleton < ContextManager >.Instance.Push( new UnlockPlayerContext(checkItem) ); } }
							else {
								// 计算滑动距离
								int move = 0; var range = (itemList[currentSelectIndex].transform.localPosition.x - checkItem.transform.localPosition.x) / itemHorizontalSpace; if (range < -0.98f && range >= -1.1f)
								{ move = -1; } else if (range > 0.99f && range <= 1.1f) { move = 1; } else if (range < -1.98f && range >= -2.1f) { move = -2; } else if (range > 1.99f && range <= 2.1f) { move = 2; } itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex); BgModelMove.Instance.ModelMove(-move); moveComplete = false; transform.DOMoveX(transform.position.x + move * itemHorizontalSpace, moveDuration).OnComplete( () => {
									// This is the same snap and index recomputation as the drag
									// completion, but it does not reset lastPosition.
									moveComplete = true; transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0); int index = (int)(-transform.position.x / itemHorizontalSpace) % itemList.Count; if (index < 0) { index += itemList.Count; }
									CurrentSelectIndex = index; lastSelectIndex = CurrentSelectIndex;
									UnlockOrUpgrade();
									if (itemList[CurrentSelectIndex].isUnlock) { StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1f)); }
								} );
							}
						}
						// 是点击魔法实验室（升级道具）
						else if (checkItem != null && checkItem.itemType == SelectItemType.Props && lastSelectItem == checkItem && ! isSlide && isClick) { Singleton < ContextManager >.Instance.Push(new MagicLabContext()); }
						// 是否点击塔
						else if (checkItem != null && checkItem.itemType == SelectItemType.Tower && lastSelectItem == checkItem && ! isSlide && isClick) { Singleton < ContextManager >.Instance.Push(new PlayerInformationContext()); } else if (checkItem != null && checkItem.itemType == SelectItemType.Player && lastSelectItem == checkItem && ! isSlide && isClick) { Singleton < ContextManager >.Instance.Push(new PlayerInformationContext()); } break; } } } }
		// 缩放处理
		for (int i = 0; i < itemList.Count; i++) { float distanceDelta = Mathf.Abs(itemList[i].transform.position.x); if (distanceDelta < maxScaleDistance) { itemList[i].transform.localScale = Vector3.one * scaleFactor * Mathf.Clamp(1 - distanceDelta / maxScaleDistance, 0, 1); float posY = lowPositionY * Mathf.Clamp(1.1f - distanceDelta / maxScaleDistance * 2, 0, 1); itemList[i].transform.localPosition = new Vector3(itemList[i].transform.localPosition.x, posY, 0); } } } 
	/// <summary>
	/// 技能UI显示
	/// </summary>
	private void UnlockOrUpgrade() { 
		// Shows the UI of the selected item, passing its own index.
		itemList[currentSelectIndex].DisplayCurrentCharacterUi(currentSelectIndex); } 
	/// <summary>
	/// After LoadObjects, itemList[0].ItemIndex is 0; with no items, itemList[0] throws.
	/// </summary>
	private void GetCurrentIndex() { currentSelectIndex = itemList[0].ItemIndex; } 
	/// <summary>
	/// Replaces an item's model after an upgrade. Position, index, sortId and id are read before
	/// the old object is destroyed, because Destroy removes it.
	/// </summary>
	public void TeamCosplay(CharacterSelectItem oldItem) { 
		var localPos = oldItem.transform.localPosition; var itemIndex = oldItem.ItemIndex;
		int sortId = oldItem.sortId; string characterId = oldItem.CharacterId;
		Destroy(oldItem.gameObject); var prefab = Resources.Load("Prefab/Character/" + StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId].resourceFileName) as GameObject;
		// A shown level of 1 or less uses skin "1"; otherwise the grow lookup applies, so Level 1
		// → 2 → Id + "002".
		int currentLevel = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterId].Level + 1; string levelCode = currentLevel.ToString("D3"); string skeletonName = ""; if (currentLevel <= 1) { skeletonName = "1"; } else { skeletonName = StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary[characterId + levelCode].skeletonName; }
		var prefabSkeletons = prefab.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>(); foreach (var skeleton in prefabSkeletons) { skeleton.initialSkinName = skeletonName; }
		// Restoring the old local position keeps the new model in the same slot.
		var model = GameObject.Instantiate(prefab); model.transform.SetParent(this.transform); model.transform.localPosition = localPos; var skeletons = model.transform.Find("Skeleton").GetComponentsInChildren<SkeletonAnimation>(); foreach (var skeleton in skeletons) { skeleton.AnimationName = "IDLE0";
		}
		// Enables "Canvas/Image" as LoadObjects does and strips the same components and colliders.
		model.transform.Find("Canvas/Image").gameObject.SetActive(true); model.transform.Find("Canvas/DebugLog").gameObject.SetActive(false); Destroy(model.GetComponent < IdleMovement > ()); Destroy(model.GetComponent < DeathMovement > ()); Destroy(model.GetComponent < DamageMovement > ()); Destroy(model.GetComponent < DodgeMovement > ()); Destroy(model.GetComponent < GroundMovement > ()); Destroy(model.GetComponent < ZendaRa.StrategyGameKit.Character > ()); Destroy(model.GetComponent < BlastUpMovement_Common > ()); Destroy(model.GetComponent < AI_Mx100 > ()); Destroy(model.GetComponent < Attacks_Mx100 > ()); Destroy(model.transform.Find("Skeleton").GetComponent < CharacterHurtBox > ()); Destroy(model.transform.Find("Skeleton").GetComponent < AnimationBridge > ()); Destroy(model.transform.Find("Skeleton").GetComponent < SkeletonUtility > ()); var hurtboxColliders = model.transform.GetComponentsInChildren < Collider2D > (); foreach (Collider2D col in hurtboxColliders) { Destroy(col); }
		var item = model.AddComponent < CharacterSelectItem > (); 
		// Replacing the entry at the old index keeps itemList positions matching ItemIndex.
		// GuideUse casts the event args to GuideEvent. Ids 11008, 14008 and 17008 restart guide
		// 11001. Id 12001 centres the child named in the event, the same way a tap does, and posts
		// 12002 when the move ends. Ids 15001 and 21001 open the magic lab and post 15002 or
		// 21002. Id 19001 opens player information, and 20001 opens the upgrade context for this
		// transform's first child.
		item.Init(SelectItemType.Character, itemIndex, sortId, characterId, true); itemList.RemoveAt(itemIndex); itemList.Insert(itemIndex, item); new UpgradePlayerContext(item, TeamCosplay); } private void GuideUse(object sender, EventArgs e) { GuideEvent guideEvent = (GuideEvent) e; Transform target = null; switch (guideEvent.GuideId) { case "11008": case "14008": case "17008": StartCoroutine(GuideStart()); break; case "12001": if (! string.IsNullOrEmpty(guideEvent.GuideGameObj)) { target = this.transform.Find(guideEvent.GuideGameObj); lastSelectIndex = currentSelectIndex; int move = 0; var range = (itemList[currentSelectIndex].transform.localPosition.x - target.localPosition.x) / itemHorizontalSpace; if (range < -0.98f && range >= -1.1f) { move = -1; } else if (range > 0.99f && range <= 1.1f) { move = 1; } else if (range < -1.98f && range >= -2.1f) { move = -2; } else if (range > 1.99f && range <= 2.1f) { move = 2; } itemList[currentSelectIndex].HideOtherCharacterUi(lastSelectIndex); BgModelMove.Instance.ModelMove(-move); moveComplete = false; transform.DOMoveX(transform.position.x + move * itemHorizontalSpace, moveDuration).OnComplete( () => { moveComplete = true; transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, 0); int index = (int)(-transform.position.x / itemHorizontalSpace) % itemList.Count; if (index < 0) { index += itemList.Count; } CurrentSelectIndex = index; lastSelectIndex = CurrentSelectIndex; UnlockOrUpgrade(); if (itemList[CurrentSelectIndex].isUnlock) { StartCoroutine(itemList[CurrentSelectIndex].CountAnimationStop(1f)); } Singleton < XJEventManager >.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("12002")); } ); } break; case "15001": Singleton < ContextManager >.Instance.Push(new MagicLabContext()); Singleton < XJEventManager >.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("15002")); break; case "21001": Singleton < ContextManager >.Instance.Push(new MagicLabContext()); Singleton < XJEventManager >.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("21002")); break; case "19001": Singleton < ContextManager >.Instance.Push(new PlayerInformationContext()); break; case "20001": var item = transform.GetChild(0).GetComponent < CharacterSelectItem > (); Singleton < ContextManager >.Instance.Push(new UpgradePlayerContext(item, TeamCosplay)); Singleton < XJEventManager >.Instance.PostNotification(XJEventType.GUIDE_EVENT_START, this, new GuideEvent("20002")); break; } } }
/// <summary>
/// A UI context whose view type is looked up in UIManager under the name "QuitGameView".
/// </summary>
public class QuitGameContext : BaseContext
{
    public QuitGameContext() : base(Singleton<UIManager>.Instance.GetUIType("QuitGameView")) {}
}
