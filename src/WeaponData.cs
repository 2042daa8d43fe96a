/*
 * Serializable weapon record of string ids and names plus attack and mana-recovery floats, with no
 * logic of its own.
 */
using UnityEngine;
using ZendaRa;
using System;
[System.Serializable]
public class WeaponData : ZendaRaObject
{
    public string Id;               
    public string AttackId;          //角色攻击编号
    public float Attack;            //角色攻击力
    public float MpRecoverSpeed;    //角色魔法攻击力恢复速度
    public string AnimationName;
    public string WeaponSpriteName;
    public string NextLevelId;
    public string DescribeId;
}
