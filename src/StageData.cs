/*
 * Serializable stage definition holding rewards, tombstone HP, starting energy, the next stage's
 * id and preview names.
 */
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 关卡数据
/// </summary>
[Serializable()]
public class StageData {
    public string id;               
    public int stageNum;
    public int goldAward;           //通关奖励
    /// <summary>
    /// Opponent lineups as two lists of CharacterUnit entries, each pairing a character id with a
    /// float gap.
    /// </summary>
    public List<CharacterUnit> opponentunitList_Init;
    public List<CharacterUnit> opponentunitList_Loop;
    public int statueHp;            //墓碑血量
    public string spriteName;
    public string nextStageId;      //下一关卡ID
    public string stageDescribe;    //关卡描述
    public List<string> stagePreviewList; //关卡预览
    public int initEnergy;          //初始能量
}
[System.Serializable()]
public class CharacterUnit
{
    public string Id;
    public float nextGap;
}
