/*
 * Plain serializable records for a PvP opponent. PvpUserInfo carries the nickname, the id, and the
 * stat and skin data as JSON strings. UserSkinData holds the equipment ids plus the sword size and
 * kind that the skin JSON decodes to, and its second constructor turns numeric legacy ids into
 * those string ids.
 */
using Keiwando.BigInteger;
using System;
using UnityEngine;

[Serializable]
public class PvpUserInfo
{
    public string NickName;
    public string UserId;

    public string StatJson;
    public string SkinJson;




    public PvpUserInfo(string nickName, string userId, string statJson, string skinJson)
    {
        NickName = nickName;
        UserId = userId;
        StatJson = statJson;   
        SkinJson = skinJson;

    }
}

[Serializable]
public class UserSkinData
{
    public string HelmetId;
    public string SwordId;
    public string BodyId;
    public string BackId;
    public int SwordSize;
    public int SwordKind;


    public UserSkinData(string helmetId, string swordId , string bodyId , string backId , int swordSize , int swordKind)
    {
        HelmetId = helmetId;
        SwordId = swordId;
        BodyId = bodyId;
        BackId = backId;
        SwordSize = swordSize;
        SwordKind = swordKind;

    }

    /// <summary>
    /// Parameter order differs from the other constructor. Ids gain a prefix: helmet 3 gives
    /// helmet_3, and sword kind 2 with sword id 5 gives epic_sword_5. An unlisted kind such as 3
    /// keeps the none_ prefix, while SwordKind still stores the raw 3.
    /// </summary>
    public UserSkinData(int legacyHelmetId, int legactSwordSize, int legacySowrdId, int legacySwordKind , int legacyBodyId , int legacyBackId)
    {
        string helmetId = "helmet_" + legacyHelmetId;
        string backId = "back_" + legacyBackId;
        string bodyId = "costume_" + legacyBodyId;
        string swordKind = "none_";

        switch (legacySwordKind)
        {
            case 0:
                swordKind = "none_";
                break;
            case 1:
                swordKind = "rift_";
                break;
            case 2:
                swordKind = "epic_";
                break;

        }
        string swordId =swordKind + "sword_" + legacySowrdId;
        int swordSize = legactSwordSize;


        BackId = backId; 
        BodyId = bodyId; 
        HelmetId = helmetId;
        SwordId = swordId;
        SwordSize = swordSize;
        SwordKind = legacySwordKind;
    }
}
