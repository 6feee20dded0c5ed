/*
 * Tracks per-sword hon counts for the swords in EpicSwordManager's inventory. The Hon field on
 * each sword holds the real count. HonInventory is a cache that OnHonChange rebuilds from scratch
 * at construction and after every Add or Remove, so the manager's inventory must already be filled
 * when this object is created. Checks read the cache, while changes write to the sword and then
 * rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HonDealer
{
    EpicSwordManager epicSwordManager;
    Dictionary<string, Hon> HonInventory = new Dictionary<string, Hon>();

    public HonDealer(EpicSwordManager epicSwordManagerInput)
    {
        epicSwordManager = epicSwordManagerInput;
        OnHonChange();
    }

    private void OnHonChange()
    {
        HonInventory.Clear(); //깔끔하게 옵처리

        // Swords with zero or negative hon are skipped, so the cache holds only positive counts;
        // Dictionary.Add throws if the inventory lists the same id twice.
        foreach(EpicSword equippableUserEpicSword in epicSwordManager.UserEpicSwordInventory)
        {
            string id = equippableUserEpicSword.Id;
            EpicSwordRankType rankType = equippableUserEpicSword.RankType;
            int hon = equippableUserEpicSword.Hon;

            if(hon <= 0)
            {
                continue;
            }

            HonInventory.Add(id, new Hon()
            {
                Count = hon, 
                RankType = rankType, 
                SwordId = id,
            });
        }
    }
    
    /// <summary>
    /// swordId의 횟수를 count 만큼 삭감합니다.
    /// </summary>
    public void Remove(string swordId, int count = 1)
    {
        // Example: with 3 hon, Remove(id, 2) leaves 1, while Remove(id, 4) throws and changes
        // nothing.
        if(IsHaveOrMore(swordId, count))
        {
            epicSwordManager.GetSwordOnInven(swordId).Hon -= count;
            OnHonChange();
        }
        else
        {
            throw new Exception("NoHonCountLikeMuchException : " + swordId + ", " + count);
        }
    }
    
    /// <summary>
    /// swordId에 count 만큼의 횟수를 추가합니다.
    /// </summary>
    public void Add(string swordId, int count = 1)
    {
        // An unowned sword is added to the inventory first so the hon can be stored on it.
        if(!epicSwordManager.IsOnInventory(swordId))
        {
            epicSwordManager.AddToInventory(swordId);
        }
        epicSwordManager.GetSwordOnInven(swordId).Hon += count;
        OnHonChange();
    }

    /// <summary>
    /// Throws for ids missing from the cache; IsHaveOrMore checks membership before calling this.
    /// </summary>
    int Count(string swordId)
    {
        if(!HonInventory.ContainsKey(swordId))
        {
            throw new Exception("NoHonInSowrdIdException");
        }

        return HonInventory[swordId].Count;
    }

    int Count(EpicSwordRankType RankType)
    {
        int Count = 0;
        foreach(Hon hon in HonInventory.Values)
        {
            if(hon.RankType == RankType)
            {
                Count += hon.Count;
            }
        }

        return Count;
    }

    public bool IsHaveOrMore(string swordId, int targetCount)
    {
        // Because zero-hon swords are not cached, a sword with no hon returns false even for a
        // targetCount of 0.
        if(!epicSwordManager.IsOnInventory(swordId) || !HonInventory.ContainsKey(swordId)) //완전 없으면
        {
            return false;
        }

        if(Count(swordId) >= targetCount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sums counts over the cached swords of that rank; with no matching sword the sum is 0, so
    /// only a targetCount of 0 or less returns true.
    /// </summary>
    public bool IsHaveOrMore(EpicSwordRankType rankType, int targetCount)
    {
        if(Count(rankType) >= targetCount)
        {
            return true;
        }

        return false;
    }

}

public class Hon
{
    public string SwordId;
    public EpicSwordRankType RankType;
    public int Count;
}
