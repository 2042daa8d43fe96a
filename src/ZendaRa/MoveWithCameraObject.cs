/*
 * Serializable wrapper around an array of transforms, editable in the Unity inspector.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class MoveWithCameraObject
    {
        public Transform[] transformArray;
    }
}
