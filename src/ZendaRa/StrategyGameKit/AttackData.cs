/*
 * Serializable description of one attack whose id, level and unlock flag are also kept in a
 * protobuf file. Init registers the object under a key built from the type name and id.
 * ReadFromProtobuf loads those three values back from the file, and setting Level or Unlock
 * rewrites the whole file at once. Every other field is only held here for callers to read.
 */
using Google.Protobuf;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Serialization;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class AttackData : ZendaRaObject
    {
        public string id;
        public AttackType attackType;
        public PropType propType;
        public bool startActive = false;
        public string name;
        public string description;
        public string skillDescription;
        public string icon;
        public AnimationState animation;
        public int length;
        public string segments;
        public float CDMax;
        public int energyConsume;
        public string skillLevelId;
        public float damageAddedValue;
        public Vector2 previewOffset;
        public Vector2 previewColliderSize;
        public Vector2 previewColliderOffset;
        public float previewColliderAngle;
        public int sortId;
        /// <summary>
        /// Private and serialized so that writes from code go through Level, which saves to the
        /// file on each set.
        /// </summary>
        [SerializeField]
        private int level;
        [SerializeField]
        private bool unlock;
        public bool isActive;
        public AttackTargetType targetType;

        public int Level
        {
            get { return level; }
            set
            {
                level = value;
                WriteToProtobuf();
            }
        }

        public bool Unlock
        {
            get { return unlock; }
            set
            {
                unlock = value;
                WriteToProtobuf();
            }
        }

        /// <summary>
        /// Changes the unlock flag without writing the file, unlike the Unlock setter; the value
        /// reaches the file only with a later WriteToProtobuf.
        /// </summary>
        public void SetUnlock(bool unlock)
        {
            this.unlock = unlock;
        }

        public override void Init()
        {
            // For an AttackData with id 7 the key is AttackData_7; a subclass uses its own runtime
            // type name instead.
            Initialize(GetType().Name + "_" + id);
        }

        /// <summary>
        /// 从PB文件读取数据
        /// </summary>
        public override void ReadFromProtobuf()
        {
            byte[] bytes = File.ReadAllBytes(protobufFilePath);
            AttackDataProtobuf message = AttackDataProtobuf.Parser.ParseFrom(bytes);
            id = message.Id;
            level = message.Level;
            unlock = message.Unlock;
        }

        /// <summary>
        /// 将属性写入到pn文件
        /// </summary>
        public override void WriteToProtobuf()
        {
            AttackDataProtobuf message = new AttackDataProtobuf();
            message.Id = id;
            message.Level = level;
            message.Unlock = unlock;
            byte[] bytes;
            using (MemoryStream output = new MemoryStream())
            {
                message.WriteTo(output);
                bytes = output.ToArray();
            }
            File.WriteAllBytes(protobufFilePath, bytes);
        }
    }
}
