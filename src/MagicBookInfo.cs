/*
 * MagicBookMove bobs its object forever on local Y, rising 0.1 over 1 s and falling back over 1 s,
 * with each tween's completion starting the other. MagicSkillEventArgs carries a skill id and a
 * position as event data.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class MagicBookMove : MonoBehaviour 
{
    float originalPosY;
    float targetPosY;

    void Start()
    {
        originalPosY = this.transform.localPosition.y;
        // Both ends of the bob are fixed once at Start, so it stays anchored to the starting
        // height.
        targetPosY = this.transform.localPosition.y + 0.1f;
        MoveToTargetPos();
    }
    void MoveToTargetPos()
    {
        transform.DOLocalMoveY(targetPosY, 1).OnComplete(() =>
        {
            MoveToOriginalPos();
        });
    }
    void MoveToOriginalPos()
    {
        transform.DOLocalMoveY(originalPosY, 1).OnComplete(() =>
        {
            MoveToTargetPos();
        });
    }
}
public class MagicSkillEventArgs : EventArgs
{
    public string skillId { get; set; }
    public Vector3 skillPosition { get; set; }
    public MagicSkillEventArgs(string skillId, Vector3 skillPosition)
    {
        this.skillId = skillId;
        this.skillPosition = skillPosition;
    }
    public MagicSkillEventArgs()
    {
    }
}
