/*
 * Serializable base for in-game item data holding its type and its ad, gold and diamond costs.
 * Subclasses call Initialize with a file name, which binds a path under persistentDataPath. It
 * writes when that file is absent and reads otherwise, and both persistence methods are empty here
 * for overriding.
 */
using UnityEngine;
using System.IO;
using System;
using Debug = UnityEngine.Debug;
using ProtoBuf;

namespace ZendaRa
{
    [System.Serializable]
	public class ZendaRaObject	
	{
        [HeaderAttribute("游戏内物品数据")]
        /// <summary>
        /// 物品类型
        /// </summary>
        public ZendaRaObjectType objectType;
        /// <summary>
        /// 该道具看完需要的广告次数,设置广告次数小于等于0，代表去除广告方式获得
        /// </summary>
        public int adsNeed;

        [HideInInspector] public bool privateAds;
        [HideInInspector] public int adsFinished;//已观看的广告次数
        public int goldNeed;
        public int diamondNeed;
        

        protected string protobufFilePath;


        
        [HideInInspector]
        virtual public  int AdsFinished
        {
            get;
            set;
        }
        public virtual void Init()
        {
            
        }

        protected void Initialize(string fileName)
		{
			protobufFilePath = Application.persistentDataPath + "/" + fileName;
			if (!File.Exists(protobufFilePath))
				WriteToProtobuf();
			else
				ReadFromProtobuf();
        }

        virtual public void ReadFromProtobuf()
		{

        }

		virtual public void WriteToProtobuf()
		{
            
        }
    }
}
