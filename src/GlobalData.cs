/*
 * Serializable config row pairing an id with a float value and description.
 */
using System;
using UnityEngine;
using ZendaRa;

[Serializable]
public class GlobalData {
    public string id;
    public float value;
    public string description;
}
