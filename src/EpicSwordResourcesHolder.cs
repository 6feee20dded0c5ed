/*
 * Caches sword and perk sprites from Resources. On construction it takes all sword ids from the
 * manager's DataHolder and loads each sword sprite from the EpicSword folder and each icon from
 * the EpicSwordHon folder, keyed by id. Perk icons are loaded only on first request and then
 * cached. The getters return null for ids that are not in the cache.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class EpicSwordResourcesHolder
{

    public Dictionary<string, Sprite> SwordSpriteDictionary;
    public Dictionary<string, Sprite> SwordIconDictionary;
    public Dictionary<string, Sprite> PerkCacheDictionary;
    EpicSwordManager epicSwordManager;
    private readonly string IconPath = "EpicSwordHon";
    private readonly string SwordPath = "EpicSword";
    private readonly string PerkPath = "EpicSwordPerk";
    public EpicSwordResourcesHolder(EpicSwordManager epicSwordMgr)
    {
        this.epicSwordManager = epicSwordMgr;
        var idList = epicSwordManager.DataHolder.GetTotalSwordIds().ToList();
        var perkInfo = epicSwordManager.DataHolder.swordPerkInfo.Values.ToList();
        Load(idList, perkInfo);
        
    }

    /// <summary>
    /// Replaces both sprite dictionaries and empties the perk cache, so calling it again drops all
    /// earlier entries. A repeated id makes Add throw.
    /// </summary>
    public void Load(List<string> idList, List<SwordPerkInfo> perkList)
    {
        SwordSpriteDictionary = new Dictionary<string, Sprite>();
        SwordIconDictionary = new Dictionary<string, Sprite>();
        foreach (var id in idList)
        {
            string honPathJoin = Path.Combine(IconPath, id);
            string swordPathjoin = Path.Combine(SwordPath, id);
            Sprite targetSwordSprite = Resources.Load<Sprite>(swordPathjoin);
            Sprite targetHonSprite = Resources.Load<Sprite>(honPathJoin);
            // Only a missing sword sprite is logged; a missing icon is stored as null without a
            // message.
            if (targetSwordSprite ==null)
            {
                Debug.LogError("no that sword : " + honPathJoin);
            }

            // A missing asset is stored as null, so the getter returns null for it just as it does
            // for an unknown id.
            SwordSpriteDictionary.Add(id, targetSwordSprite);
            SwordIconDictionary.Add(id, targetHonSprite);
        }
        PerkCacheDictionary = new Dictionary<string, Sprite>();
    }

    public Sprite GetHonIconSprite(string id)
    {
        if (SwordIconDictionary.ContainsKey(id))
        {
            return SwordIconDictionary[id];
        }
        else
        {
            return null;
        }
    }
    public Sprite GetSwrodSprite(string id)
    {
        if (SwordSpriteDictionary.ContainsKey(id))
        {
            return SwordSpriteDictionary[id];
        }
        else
        {
            return null;
        }
    }

    public Sprite GetPerkIcon(string id)
    {
        if (PerkCacheDictionary.ContainsKey(id))
        {
            return PerkCacheDictionary[id];
        }

        string pathJoin = Path.Combine(this.PerkPath, id);
        Sprite target = Resources.Load<Sprite>(pathJoin);
        // A null result is cached too, so a missing perk asset is not looked up again.
        PerkCacheDictionary.Add(id, target);
        return target;
    }


}
