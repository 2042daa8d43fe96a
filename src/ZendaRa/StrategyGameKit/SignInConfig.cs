using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 签到数据
    /// </summary>
    [Serializable]
    public class SignInConfig
    {
        /// <summary>
        /// 签到数据列表
        /// </summary>
        public List<SignInData> signInList;
    }
}
