/*
 * Event arguments carrying a damage box id, which the empty constructor leaves null.
 */
using System;
using UnityEngine;

public class CameraShakeEventArgs : EventArgs {

    public string DamageBoxId;
    public CameraShakeEventArgs(string DamageBoxId) {
        this.DamageBoxId = DamageBoxId;
    }

    public CameraShakeEventArgs() {

    }

}
