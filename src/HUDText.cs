/*
 * Spawns pooled "BloodText" labels under targetPoint. Each label is stretched to fill its parent,
 * centred and driven by an Animator controller from controllers, and a coroutine returns it to the
 * pool after lifeCycle seconds. The overloads differ only in which style fields they overwrite
 * before calling Add(text, lifeCycle, singleton). fontIndex, controllerIndex and color persist on
 * this component, so an overload that does not set one reuses the previous value. With singleton
 * true, the active children of this object are returned to the pool before the new label is added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class HUDText : MonoBehaviour
{
    #region 字段
    //目标点
    public Transform targetPoint;
    //字体大小
    public int fontSize = 14;
    private Color color = Color.white;
    //特效集合
    public List<RuntimeAnimatorController> controllers;
    //字体集合
    public List<Font> fonts;
    //字体索引
    private int fontIndex = 0;
    //特效索引
    private int controllerIndex = 0;
    //自身
    private GameObject hudText;
    //消息
    private Text txt;
    //是否单例（新的会删除已存在的）
    private bool singleton = false;
    //生命周期
    private float lifeCycle = 0;
    #endregion


    #region 方法
    #region Add
    /// <summary>
    /// 添加一个头顶字体
    /// </summary>
    /// <param name="text">字体</param>
    /// <param name="fontIndex">字体索引</param>
    /// <param name="controllerIndex">特效索引</param>
    /// <param name="lifeCycle">生命周期</param>
    /// <param name="singleton">是否单例（新的会删除已存在的）</param>
    public void Add(string text, int fontIndex, int controllerIndex, float lifeCycle = 3, bool singleton = false)
    {
        // These indexes are read by the core Add as fonts[fontIndex] and
        // controllers[controllerIndex], so they must be in range or the list indexer throws.
        this.controllerIndex = controllerIndex;
        this.fontIndex = fontIndex;
        this.lifeCycle = lifeCycle;
        this.singleton = singleton;
        Add(text, lifeCycle, singleton);
    }

    public void Add(string text, Color color, float lifeCycle = 3, bool singleton = false)
    {
        this.color = color;
        this.lifeCycle = lifeCycle;
        this.singleton = singleton;
        Add(text, lifeCycle, singleton);
    }

    //单独添加HUD字体
    public void Add(string text, int fontIndex, float lifeCycle = 3, bool singleton = false)
    {
        this.fontIndex = fontIndex;
        this.lifeCycle = lifeCycle;
        this.singleton = singleton;
        Add(text, lifeCycle, singleton);
    }

    /// <summary>
    /// 添加一个头顶字体
    /// </summary>
    /// <param name="text">字体</param>
    /// <param name="lifeCycle">生命周期</param>
    /// <param name="singleton">是否单例（新的会删除已存在的）</param>
    public void Add(string text, float lifeCycle = 3, bool singleton = false)
    {
        if (singleton)
        {
            DestroyAll();
        }
        hudText = ResourceManager.Instance.GetObjectFromPool("BloodText", true, 20, typeof(PoolObject), true);
        //如果已经缓存的不包括Text组件
        if (!hudText.transform.HasComponent<Text>())
        {
            txt = hudText.AddComponent<Text>();
            txt.font = fonts[fontIndex];
            txt.fontSize = fontSize;
            //白色
            txt.color = color;
            Animator animator = hudText.AddComponent<Animator>();
            //设置combotext替代hurt text (用text 替代 hurt text)
            animator.runtimeAnimatorController = controllers[controllerIndex];
        }
        else
        {
            txt = hudText.GetComponent<Text>();
            txt.font = fonts[fontIndex];
            txt.fontSize = fontSize;
            Animator animator = hudText.GetComponent<Animator>();
            animator.runtimeAnimatorController = controllers[controllerIndex];
        }

        txt.text = text;
        // The object is renamed after its text on every call.
        hudText.name = "HUDText_" + text;
        hudText.transform.SetParent(targetPoint);
        hudText.transform.localPosition = Vector3.zero;
        hudText.transform.localRotation = Quaternion.identity;
        // Zero-to-one anchors with zero offsets make the label fill the rect of targetPoint.
        RectTransform tRectTransform = txt.GetComponent<RectTransform>();
        tRectTransform.anchorMin = Vector2.zero;
        tRectTransform.anchorMax = Vector2.one;
        tRectTransform.offsetMin = Vector2.zero;
        tRectTransform.offsetMax = Vector2.zero;
        txt.alignment = TextAnchor.MiddleCenter;

        //回收
        StartCoroutine(Recycle(lifeCycle, hudText));
    }

    /// <summary>
    /// 回收Text
    /// </summary>
    /// <param name="lifeCycle"></param>
    /// <param name="text"></param>
    /// <returns></returns>
    IEnumerator Recycle(float lifeCycle, GameObject text)
    {
        yield return Yielders.GetWaitForSeconds(lifeCycle);
        ResourceManager.Instance.ReturnObjectToPool(text);
    }
    #endregion


    /// <summary>
    /// 销毁所有HUDText，尽量避免使用一用在暂停清除
    /// </summary>
    public void DestroyAll()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                ResourceManager.Instance.ReturnObjectToPool(transform.GetChild(i).gameObject);
            }

        }
    }
    #endregion
}
