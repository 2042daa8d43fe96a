/*
 * Holds PlayerPrefs key names. ResetAll deletes every PlayerPrefs entry and then calls Init; Init
 * and ShowAllValues both have empty bodies.
 */
using System;
using UnityEngine;
using IosBridgeValue = System.Int64;

public class KeyCenter
{
    #region Init and ResetAll
    public static void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        Init();
    }

    public static void Init()
    {

    }

    #endregion

    #region  keycenter

    public static string FightCandidateConfigKey = "FightCandidateConfigKey";
    public static string FIRST_PURCHASE_IS_OVER = "FIRST_PURCHASE_IS_OVER";
    #endregion

    #region debug log

    public static void ShowAllValues()
    {

    }

    #endregion

}
