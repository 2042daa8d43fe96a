/*
 * Casts a 2D ray from a point fixed in the transform's local space. It reaches Length plus
 * LookAhead and uses the virtual mask, length and direction so subclasses can supply their own.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A ray cast from a point fixed to a transform, along a direction turned with it.
    /// </summary>
    public class BasicRaycast
    {
        protected int layerMask;
        protected float length;

        public Transform Transform { get; set; }
        public Vector3 LocalPosition { get; set; }
        public Vector2 Direction { get; set; }
        public float LookAhead { get; set; }
        public bool Disabled { get; set; }

        public virtual int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }

        public virtual float Length
        {
            get { return length; }
            set { length = value; }
        }

        public Vector3 WorldPosition
        {
            get { return Transform.TransformPoint(LocalPosition); }
        }

        public virtual Vector3 GetDirection()
        {
            return Direction;
        }

        public virtual RaycastHit2D GetRaycastHit()
        {
            // Rotating the direction by the transform turns (1,0) into (0,1) at a 90° z rotation.
            // Length 2 with LookAhead 0.5 casts 2.5 units, and Transform must be set first.
            return Physics2D.Raycast(WorldPosition, Transform.rotation * GetDirection(), Length + LookAhead, LayerMask);
        }
    }
}
