/*
 * Plain serializable record describing one sign-in reward.
 */
using System;
[Serializable]
public class SignInData
{
    public string icon;//图标的图片名称
    public int diamondCount;//随机获得的钻石数量
    public int goldCount;//随机获得的金币数量
}
