/*
 * Checks and spends lists of ItemBundle costs against the resources held by the inherited
 * GameResourceManager. Each bundle is mapped to a resource type, and its string Count is parsed
 * with int.Parse, which throws on non-numeric text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemBundleUtility : GameResourceManager
{
    public ItemBundleUtility()
    {

    }

    /// <summary>
    /// 아이템들의 수량이 있는지 조사합니다.
    /// </summary>
    public bool IsHave(List<ItemBundle> itemList)
    {
        // An empty list returns true. Bundles are checked one by one, so two bundles for the same
        // resource each pass against the full balance.
        foreach(ItemBundle curItem in itemList) 
        {
            if(!IsHave(curItem))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 아이템들의 수량을 줄입니다. 없는 것에 대해서는 오류가 생기므로 유의해주세요.
    /// </summary>
    public void Remove(List<ItemBundle> itemList)
    {
        // Each bundle is checked just before it is subtracted, so when a later bundle is short,
        // the exception comes after earlier bundles have already been taken.
        foreach (ItemBundle curItem in itemList)
        {
            if (IsHave(curItem))
            {
                Remove(curItem);
            }
            else
            {
                throw new Exception(" 없는데 자원을 빼앗아가려고 합니다 . 오류 임 " + curItem.ItemId.ToString() + " , " + curItem.Count);
            }
        }
    }

    void Remove(ItemBundle item)
    {
        if (IsCurResourceMoreOrEqual(item.GetItemTypeAsResources_Type(), int.Parse(item.Count)))
            TrySubtractCurResource(item.GetItemTypeAsResources_Type(), int.Parse(item.Count));
    }

    public int GetCount(ItemBundle item)
    {
        return GetCurResourceCount(item.GetItemTypeAsResources_Type());
    }

    public bool IsHave(ItemBundle item)
    {
        if (IsCurResourceMoreOrEqual(item.GetItemTypeAsResources_Type(), int.Parse(item.Count)))
            return true;

        return false;
    }
}
