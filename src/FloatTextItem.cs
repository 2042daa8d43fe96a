/*
 * A pooled floating label. Add places it either at a world position under the current top view in
 * UIRoot, or at a local position under a given parent, then sets the text and colour and starts a
 * DOTween sequence. The sequence jumps over 0.33 of time, starts rising at 0.34, starts fading at
 * 0.51 for 0.5, and then returns the object to the pool. With time 2 that return happens about
 * 2.02 s after Add.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 漂浮文字的显示与动画
/// </summary>
public class FloatTextItem : PoolObject
{
    /// <summary>
    /// FloatText fetches instances from the ResourceManager pool by this path.
    /// </summary>
    public static string prefabPath = "Prefab/Gadget/FloatText";

    //显示时长
    public float time = 2f;
    //文字颜色
    public Color color = Color.gray;

    private Text text;
    private Vector3 position;
    private Vector3 initPosition;
    private FloatDirection floatDirection;
    private float scaleFactor = 1f;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    //世界坐标显示，挂在当前栈顶界面之下
    public void Add(string text, Vector3 position, FloatDirection floatDirection)
    {
        // The parent is the UIRoot child whose name matches the view on top of the context stack.
        Transform parent = GameObject.FindWithTag("UIRoot").transform.Find(ContextManager.Instance.PeekStackTopView());
        transform.SetParent(parent);
        transform.position = position;
        // initPosition holds screen coordinates on this world path but local coordinates on the
        // local path, and PlayAnimation reads it according to its local flag.
        initPosition = Camera.main.WorldToScreenPoint(position);
        transform.localScale = Vector3.one * scaleFactor;
        this.floatDirection = floatDirection;
        this.text.text = text;
        this.text.color = color;
        StartCoroutine(PlayAnimation(false));
    }

    public void Add(string text, Transform parent, Vector3 localPosition, Color color, float time, float scaleFactor)
    {
        // time, color and scaleFactor stay on the pooled instance, so later Add calls without them
        // reuse whatever this overload last set.
        this.time = time;
        this.color = color;
        this.scaleFactor = scaleFactor;
        Add(text, parent, localPosition);
    }

    //本地坐标显示
    public void Add(string text, Transform parent, Vector3 localPosition)
    {
        transform.SetParent(parent);
        transform.localPosition = localPosition;
        // The local animation starts from localPosition and jumps straight up.
        initPosition = localPosition;
        floatDirection = FloatDirection.UP;
        transform.localScale = Vector3.one * scaleFactor;
        this.text.text = text;
        this.text.color = color;
        StartCoroutine(PlayAnimation(true));
    }

    IEnumerator PlayAnimation(bool local)
    {
        if (local)
        {
            switch (floatDirection)
            {
                case FloatDirection.LEFT:
                    // In local units the jump lands 60 to the side and 20 up with jump power 30,
                    // and snapping rounds positions to whole units.
                    transform.DOLocalJump(new Vector3(initPosition.x - 60f, initPosition.y + 20f, 0f), 30f, 1, time * 0.33f, true);
                    break;
                case FloatDirection.RIGHT:
                    transform.DOLocalJump(new Vector3(initPosition.x + 60f, initPosition.y + 20f, 0f), 30f, 1, time * 0.33f, true);
                    break;
                case FloatDirection.UP:
                    transform.DOLocalJump(new Vector3(initPosition.x, initPosition.y + 20f, 0f), 30f, 1, time * 0.33f, true);
                    break;
            }
        }
        else
        {
            switch (floatDirection)
            {
                case FloatDirection.LEFT:
                    // Offsets are applied in screen space and converted back to world at depth 1.
                    // For example, a start at screen (400,300) moving LEFT targets screen
                    // (340,320).
                    transform.DOJump(Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x - 60f, initPosition.y + 20f, 1f)), 0.3f, 1, time * 0.33f);
                    break;
                case FloatDirection.RIGHT:
                    transform.DOJump(Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x + 60f, initPosition.y + 20f, 1f)), 0.3f, 1, time * 0.33f);
                    break;
                case FloatDirection.UP:
                    transform.DOJump(Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x, initPosition.y + 20f, 1f)), 0.3f, 1, time * 0.33f);
                    break;
            }
            // Depth is set to 1 right after the jump tween starts.
            transform.position = new Vector3(transform.position.x, transform.position.y, 1f);
        }

        yield return Yielders.GetWaitForSeconds(time * 0.34f);

        //向上漂浮
        if (local)
        {
            // Rises to 60 above the start.
            transform.DOLocalMoveY(initPosition.y + 60f, time * 0.67f, true);
        }
        else
        {
            // The world path rises to the point 100 screen pixels above the start, converted to a
            // world y.
            transform.DOMoveY(Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x, initPosition.y + 100f, 1f)).y, time * 0.67f);
            transform.position = new Vector3(transform.position.x, transform.position.y, 1f);
        }

        yield return Yielders.GetWaitForSeconds(time * 0.17f);

        //渐隐
        text.DOColor(Color.clear, time * 0.5f);

        yield return Yielders.GetWaitForSeconds(time * 0.5f);

        // The text is fully transparent at this point, and the next Add sets the colour again.
        ResourceManager.Instance.ReturnObjectToPool(gameObject);
    }
}
