/*
 * Holds the player's save data in memory and keeps it in a protobuf file. ReadFromProtobuf fills
 * every field straight from that file, bypassing the setters, so no event fires; each property
 * setter stores its value and then calls WriteToProtobuf, which rebuilds the whole message and
 * replaces the file. Gold, Diamond and AdsCount then notify listeners, Gold and Diamond with the
 * change rather than the new total.
 */
using Google.Protobuf;
using System;
using System.IO;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 玩家存档：金币、钻石、广告次数、当前武器与装备。The serialized fields are the defaults of a
    /// fresh install; after that the protobuf file decides. Each setter rewrites the file and
    /// raises its refresh event.
    /// </summary>
    [Serializable]
    public class StrategyGameProfile : ZendaRaObject
    {
        public string id;
        [SerializeField]
        private int gold;
        [SerializeField]
        private int diamond;
        [SerializeField]
        private int adsCount;
        [SerializeField]
        private string weaponId;
        [SerializeField]
        private string equipId;
        [SerializeField]
        private int mainMissionProgress;

        /// <summary>
        /// 金币变化，参数为变化量
        /// </summary>
        public event Action<int> goldRefreshEvent;

        /// <summary>
        /// 钻石变化，参数为变化量
        /// </summary>
        public event Action<int> diamondRefreshEvent;

        /// <summary>
        /// 广告次数变化
        /// </summary>
        public event Action AdsFinishedEvent;

        public int Gold
        {
            get { return gold; }
            set
            {
                // The gap is taken before the field changes, so going from 100 to 70 gold reports
                // -30; the event fires after the file is written, even when the gap is 0.
                int gap = value - gold;
                gold = value;
                WriteToProtobuf();
                if (goldRefreshEvent != null)
                    goldRefreshEvent(gap);
            }
        }

        public int Diamond
        {
            get { return diamond; }
            set
            {
                // Same order as Gold: difference first, then store, write and notify.
                int gap = value - diamond;
                diamond = value;
                WriteToProtobuf();
                if (diamondRefreshEvent != null)
                    diamondRefreshEvent(gap);
            }
        }

        public int AdsCount
        {
            get { return adsCount; }
            set
            {
                // The event fires on every set, with no argument, even if the count did not
                // change.
                adsCount = value;
                WriteToProtobuf();
                if (AdsFinishedEvent != null)
                    AdsFinishedEvent();
            }
        }

        public string WeaponId
        {
            get { return weaponId; }
            set
            {
                weaponId = value;
                WriteToProtobuf();
            }
        }

        public string EquipId
        {
            get { return equipId; }
            set
            {
                equipId = value;
                WriteToProtobuf();
            }
        }

        /// <summary>
        /// Stages of the main mission won so far: the index of the next stage in the chapter table.
        /// </summary>
        public int MainMissionProgress
        {
            get { return mainMissionProgress; }
            set
            {
                mainMissionProgress = value;
                WriteToProtobuf();
            }
        }

        public override void Init()
        {
            // The key is the type name, an underscore and id, so id "p1" gives
            // "StrategyGameProfile_p1"; id must hold its value before Init.
            Initialize(GetType().Name + "_" + id);
        }

        /// <summary>
        /// 从PB文件读取数据
        /// </summary>
        public override void ReadFromProtobuf()
        {
            // ReadAllBytes throws if the file is missing, so the file must exist before this is
            // called.
            byte[] bytes = File.ReadAllBytes(protobufFilePath);
            StrategyGameProfileProtobuf message = StrategyGameProfileProtobuf.Parser.ParseFrom(bytes);
            id = message.Id;
            gold = message.Gold;
            diamond = message.Diamond;
            adsCount = message.AdsCount;
            weaponId = message.WeaponId;
            equipId = message.EquipId;
            // Progress is kept as text in the message; text that is not a whole number leaves it
            // at 0.
            int.TryParse(message.MainMissionProgress, out mainMissionProgress);
        }

        /// <summary>
        /// 将属性写入到pb文件
        /// </summary>
        public override void WriteToProtobuf()
        {
            StrategyGameProfileProtobuf message = new StrategyGameProfileProtobuf();
            message.Id = id;
            message.Gold = gold;
            message.Diamond = diamond;
            message.AdsCount = adsCount;
            message.WeaponId = weaponId;
            message.EquipId = equipId;
            message.MainMissionProgress = mainMissionProgress.ToString();
            byte[] bytes;
            // The message is serialized to memory first and then written in one call that replaces
            // the whole file.
            using (MemoryStream output = new MemoryStream())
            {
                message.WriteTo(output);
                bytes = output.ToArray();
            }
            File.WriteAllBytes(protobufFilePath, bytes);
        }
    }
}
