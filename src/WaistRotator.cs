/*
 * Aims a set of body parts, such as a waist, toward a target point and eases them there every
 * frame. Init must run first: it allocates the rotation arrays, starts each part at its
 * initRotation and sets the targets back to rest. FaceTarget computes one aim angle, bends it
 * toward 90 degrees by BlendFactor, and stores it plus each part's own offset as that part's
 * target. ReturnInitRotation sets the targets back to rest, and Update eases each part toward its
 * target only while the owning character is alive.
 */
using System;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using UnityEngine;

[Serializable]
public class RotateUnit
{
    public Transform unit;
    public float initRotation;
}

public class WaistRotator : MonoBehaviour
{
    public List<RotateUnit> RotateUnitList;

    [HideInInspector]
    public float[] targetRotation;
    [HideInInspector]
    public float[] lerpRotation;

    Vector3 toTarget;
    float angle;
    float deltaTheta;
    float theta;

    [HeaderAttribute("弓度系数: 非抛物线投掷物给0,抛物线给0-1的值")]
    public float BlendFactor;

    Character character;
    public void Init(Character character)
    {
        this.character = character;
        targetRotation = new float[RotateUnitList.Count];
        lerpRotation = new float[RotateUnitList.Count];
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            lerpRotation[i] = RotateUnitList[i].initRotation;
        }
        ReturnInitRotation();
    }

    public float FaceTarget(Vector3 targetPosition)
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            toTarget = (targetPosition - character.AimPoint).Abs(Axis.X).ResetZ();

            // Takes the unsigned angle between the aim vector and its horizontal projection, then
            // negates it when the target is below, which gives a range of -90 to 90.
            angle = Vector3.Angle(new Vector3(toTarget.x, 0, toTarget.z), toTarget);

            if (toTarget.y < 0)
                angle = -angle;

            // Example: an angle of 30 with BlendFactor 0.5 gives 30 + 60 × 0.5 = 60. BlendFactor 0
            // keeps 30, and 1 gives 90.
            deltaTheta = (90f - angle) * BlendFactor;
            theta = angle + deltaTheta;

            targetRotation[i] = theta + RotateUnitList[i].initRotation;
        }
        return BlendFactor;
    }

    public void ReturnInitRotation()
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            targetRotation[i] = RotateUnitList[i].initRotation;
        }
    }

    void Update()
    {
        if (character != null && !character.IsDead)
            for (int i = 0; i < RotateUnitList.Count; i++)
            {
                // Halves the remaining gap each frame, so going from 0 to a target of 60 gives 30,
                // then 45, then 52.5.
                lerpRotation[i] = Mathf.Lerp(lerpRotation[i], targetRotation[i], 0.5f);
                RotateUnitList[i].unit.localRotation = Quaternion.Euler(new Vector3(0, 0, lerpRotation[i]));
            }
    }

}
