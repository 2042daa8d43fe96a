using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

namespace ZendaRa
{
    /// <summary>
    /// 静态类，需挂在游戏中,生命周期为整个游戏过程
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("")]
    public class ClaimTimerHelper : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, cleared in OnDestroy.
        /// </summary>
        public static ClaimTimerHelper Instance;

        //Timer类型到计时器描述对象字典
        private Dictionary<ClaimTimerType, ClaimTimerObject> timerDic;
        private bool isInit = false;
        void Awake()
        {
            Instance = this;
        }
        void OnDestroy()
        {
            Instance = null;
        }
        
        /// <summary>
        /// 根据Type获取指定的ClaimTimer对象
        /// </summary>
        /// <returns></returns>
        public ClaimTimerObject GetClaimTimer(ClaimTimerType type)
        {
            // Built lazily on the first lookup rather than in Awake, so ZendaRaData must be ready
            // by then. A duplicate timer type is logged and skipped, so only the first one is
            // initialized.
            if (!isInit)
            {
                timerDic = new Dictionary<ClaimTimerType, ClaimTimerObject>();
                ClaimTimerObject[] claimTimerArray = ZendaRaData.Instance.claimTimerArray;
                for (int i = 0, imax = claimTimerArray.Length; i < imax; i++)
                {
                    ClaimTimerType timerType = claimTimerArray[i].timerType;
                    if (timerDic.ContainsKey(timerType))
                    {
                        Debug.Log("Timer已经被添加，类型：" + timerType);
                        continue;
                    }
                    else
                    {
                        claimTimerArray[i].Init();
                        timerDic.Add(timerType, claimTimerArray[i]);
                    }
                }
                isInit = true;
            }
            // An unknown type returns null, so callers must check the result.
            if (timerDic.ContainsKey(type))
            {
                return timerDic[type];
            }
            else
            {
                Debug.Log("类型：" + type + " 不存在");
                return null;
            }
        }

    }
}
