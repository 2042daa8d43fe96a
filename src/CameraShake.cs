/*
 * Shakes this object's position when a CAMERA_SHAKE event arrives, listening only while enabled,
 * and takes the strength and duration from the damage box config entry named by the event.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using DG.Tweening;
using System;

public class CameraShake : MonoBehaviour
{
    float cameraShakeAmplitude;
    float cameraShakeTime;

    DG.Tweening.DOTweenAnimation tweenAnimation;
    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CAMERA_SHAKE, OnCameraShake);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CAMERA_SHAKE, OnCameraShake);
    }

    void Start()
    {
        tweenAnimation = this.GetComponent<DOTweenAnimation>();
    }

    void OnCameraShake(object sender, EventArgs e)
    {
        // The event args must be CameraShakeEventArgs; any other type makes this cast throw
        // InvalidCastException.
        CameraShakeEventArgs args = (CameraShakeEventArgs)e;
        cameraShakeAmplitude = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[args.DamageBoxId].shockScreenAmplitude;
        cameraShakeTime = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[args.DamageBoxId].shockScreenTime;

        // The same amplitude is used on all three axes, with vibrato 10, randomness 90, no
        // snapping and fade-out.
        transform.DOShakePosition(cameraShakeTime, Vector3.one * cameraShakeAmplitude, 10, 90, false, true);
    }
}
