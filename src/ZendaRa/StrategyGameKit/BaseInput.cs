/*
 * Supplies axis values and button states each frame, with a touch variant that reads the
 * horizontal axis from an ITouchAxis on a referenced GameObject. The base class keeps every value
 * in settable virtual properties, and LeftRightButtonInput overrides the horizontal getters to
 * compute them live. Start resolves the touch axis once. LateUpdate runs after all Update calls
 * and saves the digital direction, so HorizontalAxisState can compare this frame with the last.
 */
namespace ZendaRa.StrategyGameKit
{
    using System;
    using UnityEngine;

    using Random = UnityEngine.Random;

    /// <summary>
    /// eg.JumpButton==ButtonState.DOWN 按钮刚被按下
    /// </summary>
    public class BaseInput : MonoBehaviour
    {
        public virtual float HorizontalAxis { get; set; }

        public virtual int HorizontalAxisDigital { get; set; }

        public virtual ButtonState HorizontalAxisState { get; set; }

        public virtual float VerticalAxis { get; set; }

        public virtual int VerticalAxisDigital { get; set; }

        public virtual ButtonState VerticalAxisState { get; set; }

        public virtual Vector2 Axis { get; set; }

        public virtual ButtonState AxisState { get; set; }

        public virtual ButtonState JumpButton { get; set; }

        public virtual ButtonState RunButton { get; set; }

        public virtual ButtonState ActionButton { get; set; }
    }

    public class LeftRightButtonInput : BaseInput
    {
        public GameObject horizontalAxisGo;

        protected ITouchAxis actualHorizontalAxis;

        protected int lastDigitalHorizontalAxisState;

        private void Start()
        {
            this.Init();
        }

        protected virtual void Init()
        {
            // GetComponent by Type returns null when nothing on the object implements ITouchAxis,
            // and the cast keeps that null, so the check below catches a missing component.
            this.actualHorizontalAxis = (ITouchAxis)this.horizontalAxisGo.GetComponent(typeof(ITouchAxis));
            if (this.actualHorizontalAxis == null)
            {
                Debug.LogWarning("Couldn't find an ITouchAxis on the horizontal axis GameObject");
            }
        }

        private void LateUpdate()
        {
            // Saved after every Update so the next frame sees the previous direction; without it,
            // holding right would report DOWN every frame.
            this.lastDigitalHorizontalAxisState = this.HorizontalAxisDigital;
        }

        public override float HorizontalAxis
        {
            get { return this.actualHorizontalAxis.Value; }
        }

        public override int HorizontalAxisDigital
        {
            get
            {
                // Collapses the analog value to its sign: 0.3 gives 1, -0.01 gives -1, and exactly
                // 0 gives 0.
                float value = this.actualHorizontalAxis.Value;
                if (value > 0)
                {
                    return 1;
                }
                else if (value < 0)
                {
                    return -1;
                }

                return 0;
            }
        }

        public override ButtonState HorizontalAxisState
        {
            get
            {
                // A move from neutral or left to right counts as a fresh press, so last -1 and now
                // 1 gives DOWN rather than UP.
                if (this.lastDigitalHorizontalAxisState <= 0 && this.HorizontalAxisDigital == 1)
                {
                    return ButtonState.DOWN;
                }
                else if (this.lastDigitalHorizontalAxisState >= 0 && this.HorizontalAxisDigital == -1)
                {
                    return ButtonState.DOWN;
                }
                else if (this.lastDigitalHorizontalAxisState != 0 && this.lastDigitalHorizontalAxisState == this.HorizontalAxisDigital)
                {
                    return ButtonState.HELD;
                }
                else if (this.lastDigitalHorizontalAxisState != 0 && this.HorizontalAxisDigital == 0)
                {
                    return ButtonState.UP;
                }
                else
                {
                    return ButtonState.NONE;
                }
            }
        }
    }
}
