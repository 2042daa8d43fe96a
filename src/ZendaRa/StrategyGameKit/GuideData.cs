/*
 * Serializable record for one tutorial guide step. It holds the step's ID, the next step when the
 * guide closes or stays open, and a jump ID. It also holds flags and values for button-only input,
 * the button and image paths, a pointing hand, a dialogue box with its text, and an optional mask.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class GuideData
    {
        //当前引导ID
        public string ID;
        //当走完关闭的下一步ID
        public string IDCanBeEnded;
        //当走完不关闭的下一步ID
        public string NextID;
        public string IDJump;

        //是否限制只能点击按钮
        public bool touchButton;

        //按钮的路径
        public string buttonPath;

        //引导图路径
        public string imagePath;

        //是否有手
        public bool haveAHand;
        //手的方向
        public float handRotate;
        //手的Offset
        public float handOffset_X;
        public float handOffset_Y;

        //是否有对话
        public bool haveAConverstation;
        //对话对象的方向
        public float converstationRotate;

        //对话对象的Offset
        public float converstationOffset_X;
        public float converstationOffset_Y;
        //对话内容
        public string converstationContext;

        //是否创建一个遮罩
        public bool haveAMask;
        //是否创建一个不透明的遮罩
        public bool isMaskOpaque;

        public string AreaName;

        /// <summary>
        /// The parameterless constructor lets serializers create an instance and then fill its
        /// public fields directly.
        /// </summary>
        public GuideData() { }

        /// <summary>
        /// Sets only seven fields. IDCanBeEnded, the hand settings other than handOffset_X, all
        /// dialogue settings, isMaskOpaque and AreaName keep their defaults of null, false or 0.
        /// </summary>
        public GuideData(string ID, string NextID, string IDJump, bool haveMask, bool touchButton, string imagePath, float handOffset_X)
        {
            this.ID = ID;
            this.NextID = NextID;
            this.IDJump = IDJump;
            this.haveAMask = haveMask;
            this.touchButton = touchButton;
            this.imagePath = imagePath;
            this.handOffset_X = handOffset_X;
        }

    }
}
