/*
 * Shows floating damage numbers using a pool of reused text objects. Initialize must run first: it
 * loads the prefab, creates the number formatter and fills the stack with inactive copies.
 * PopDamageText takes an object from the stack, places it, writes the abridged number and the
 * type's colour, then tweens it along a short jump. When the tween completes, the object is
 * deactivated and pushed back. If the stack is empty a fresh copy is created and joins the pool on
 * its first retirement, so the pool grows to the most numbers shown at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.IO;

public class DamageTextPopper
{
    GameObject damTextPrefab = null;
    readonly string damageTextPrefabRelativePath = Path.Combine("Sydano_Prefabs/DamTextObject");

    /// <summary>
    /// 비 활성화된 객체를 저장하는 스택
    /// </summary>
    Stack<GameObject> damageTextObjectStack = new Stack<GameObject>();


    BigIntStringfier bIntStrigfier = null;

    public DamageTextPopper()
    {
    }


    public void Initialize(int poolCount)
    {
        bIntStrigfier = new BigIntStringfier();
        // 로딩 초기에 스택 모두 채우기
        damTextPrefab = Resources.Load<GameObject>(damageTextPrefabRelativePath);
        damageTextObjectStack.Clear();
        for (int i = 0; i < poolCount; i++)
        {
            GameObject tempObj = GameObject.Instantiate(damTextPrefab);
            damageTextObjectStack.Push(tempObj);
            tempObj.SetActive(false);
        }
    }

    GameObject GetDamTextFromPool()
    {
        if (damageTextObjectStack.Count > 0)
        {
            GameObject tempObj = damageTextObjectStack.Pop();
            tempObj.SetActive(true);
            return tempObj;
        }
        else
        { // 그 어떤 경우에도 null 은 반환하지 않는다.
            GameObject newObj = GameObject.Instantiate(damTextPrefab);
            return newObj;
        }
    }

    void RetireDamageText(GameObject DamText)
    {
        DamText.SetActive(false);
        damageTextObjectStack.Push(DamText);
    }

    public void PopDamageText(Vector3 startPos, string contentStr, EDamageType damType)
    {
        GameObject tempObj = GetDamTextFromPool();
        tempObj.transform.position = startPos;
        SetDamTextDetail(ref tempObj, contentStr, damType);
        PlayPopAnimationAndRetire(tempObj);
    }

    void SetDamTextDetail(ref GameObject targetObj, string contentStr, EDamageType damType)
    {
        GameObject critImg = targetObj.transform.Find("Image").gameObject;
        // Pooled objects keep the state of their last use, so the critical marker is hidden first
        // and shown again only for Critical hits.
        critImg.SetActive(false);
        Text damText = targetObj.transform.Find("Txt").gameObject.GetComponent<Text>();
        damText.text = bIntStrigfier.ConverToAbridgedStr(contentStr);
        damText.color = GetDamageTypeColor(damType);
        if (damType == EDamageType.Critical) critImg.SetActive(true);
    }

    void PlayPopAnimationAndRetire(GameObject target)
    {
        // 애니메이션 위치 계산
        Vector3 originPos = target.transform.position;
        // The landing point is offset at most 1.5 units left or right and 0.7 to 1.4 units upward,
        // so numbers from rapid hits spread apart instead of overlapping.
        float rand = Random.Range(-1.5f, 1.5f);
        float rand2 = Random.Range(0.7f, 1.4f);
        Vector3 jumpPos = originPos + new Vector3(rand, rand2, 0);
        float jumpPower = 1.0f;
        int numJumps = 1;
        float duration = 0.9f;

        target.transform.DOJump(jumpPos, jumpPower, numJumps, duration).OnComplete(() => { RetireDamageText(target); });

    }

    Color GetDamageTypeColor(EDamageType damType)
    {
        // A damage type with no case falls through with the default Color, whose components are
        // all zero, so it is fully transparent.
        Color retColor = new Color();
        switch (damType)
        {
            case EDamageType.Normal:
                retColor = Color.white;
                break;
            case EDamageType.Critical:
                retColor = Color.yellow;
                break;
            case EDamageType.SoulAtk:
                retColor = Color.magenta;
                break;
            case EDamageType.SoulAtk_Crit:
                retColor = Color.red;
                break;
            case EDamageType.Skill:
                retColor = Color.cyan;
                break;
            default:
                break;
        }
        return retColor;
    }
}
