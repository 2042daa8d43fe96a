using DG.Tweening;
using UnityEngine;

/// <summary>
/// The home background's model layer. It moves one space per carousel step, in the opposite
/// direction, and wraps within loopWidth so the endless carousel never scrolls it out of view.
/// </summary>
public class BgModelMove : MonoBehaviour
{
    public static BgModelMove Instance;

    public float moveSpace = 1f;
    public float moveDuration = 0.5f;
    public float loopWidth = 20f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void ModelMove(int move)
    {
        transform.DOMoveX(transform.position.x + move * moveSpace, moveDuration).OnComplete(() =>
        {
            Vector3 p = transform.position;
            if (Mathf.Abs(p.x) > loopWidth / 2)
            {
                transform.position = new Vector3(p.x > 0 ? p.x - loopWidth : p.x + loopWidth, p.y, p.z);
            }
        });
    }
}
