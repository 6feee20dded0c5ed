/*
 * Plays a player's pooled combat effects: sword-line swings, hit sparks and a soul-attack burst.
 * The constructor loads prefabs from Resources and builds four sword-line pools of four objects
 * each, parented to the player. It also builds two unparented hit pools of thirty objects and one
 * soul-attack object under the player. Play methods take objects from a pool, position and scale
 * them, then schedule a DOTween callback that returns them through RetireObject after a fixed
 * delay. When no pooled object is idle, the oldest active one is reused.
 */
using DG.Tweening;

using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class EffectController
{
    /// <summary>
    /// Every effect path below is joined onto this root, so each prefab must sit in a Resources
    /// folder of that name.
    /// </summary>
    readonly string prefabRootPath = "Sydano_Prefabs"; // combine 때문에 빼옴. Resources.Load 의 기준 경로.
    readonly string[] SowrdLineSubPaths = { "Eff_SwordLine_0", "Eff_SwordLine_1", "Eff_SwordLine_2", "Eff_SwordLine_3" };
    readonly string TouchEffectPath = "Eff_Touch";
    readonly string SlashEffectPath = "Eff_Slash";
    readonly string SoulAtkEffectPath = "Eff_SoulAtk";

    /// <summary>
    /// PlayAttackEffect indexes this array by the motion type's integer value, so only motions
    /// whose value is 0 to 3 have a pool.
    /// </summary>
    private EffectObjectPool[] SwordLinePools; // 0~3
    private EffectObjectPool AttackTouchEffectPool;
    private EffectObjectPool AttackSlashEffectPool;

    private GameObject SoulAtkEffectObject;

    /// <summary>
    /// sword size 단계의 스케일값을 곱해서, 이펙트의 크기를 보정합니다.
    /// </summary>
    private float SwordSizeFloat = 0.75f;

    public EffectController(Transform playerTransform)
    {
        CreateSwordLines(playerTransform);
        CreateHitEffects(playerTransform);
        CreateSoulAtkEffects(playerTransform);
    }

    /// <summary>
    /// Passes the kind to all four sword-line pools; SetSwordLineKind decides which pools and kinds
    /// actually change anything.
    /// </summary>
    public void SyncSwordKind(int kind)
    {
        for (int i = 0; i < SwordLinePools.Length; i++)
        {
            SwordLinePools[i].SetSwordLineKind(kind);
        }
    }

    /// <summary>
    /// SwordSize : 0 , 1 , 2 에 해당하며, 이펙트의 크기를 보정하기 위한 multi
    /// </summary>
    public void SyncSwordSize(int size)
    {
        // Sizes 0, 1 and 2 map to 0.75, 1.0 and 1.25; any other value leaves the previous
        // multiplier in place.
        switch (size)
        {
            case 0:
                {
                    SwordSizeFloat = 0.75f;
                }
                break;
            case 1:
                {
                    SwordSizeFloat = 1.0f;
                }
                break;
            case 2:
                {
                    SwordSizeFloat = 1.25f;
                }
                break;
            default:
                break;
        }
    }

    public void PlayAttackEffect(Vector3 posToPlay , EPlayerMotionType motionType) // 칼싸움 이펙트
    {
        int intType = (int)motionType;

        GameObject objectTemp = SwordLinePools[intType].GetObject();
        // The swing scale is a random 0.9 to 1.1 times the size multiplier. GetObject has just
        // reset localScale to the prefab's, so at size 2 a roll of 1.0 gives 1.25 times the
        // original scale.
        float rand = Random.Range(0.9f, 1.1f);
        rand *= SwordSizeFloat;

        objectTemp.transform.position = posToPlay;

        // The world position is set first and the per-motion offset is then added in local space,
        // so the offset is measured in the parent's frame.
        objectTemp.transform.localPosition += GetSwordLineCalbrationPos(motionType);

        objectTemp.transform.localScale = new
            Vector3(objectTemp.transform.localScale.x * rand, objectTemp.transform.localScale.y * rand, 1f);

        // The index is copied into a local for the delayed callback, which returns the object to
        // the same pool after 0.8 seconds.
        int indexTemp = (int)motionType;
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.8f).AppendCallback(() => { RetireSwordLineEffect(indexTemp, objectTemp); });

    }

    public void PlayHitEffect(Vector3 posToPlay) // 가격당해벗을떄
    {
        // 타격시 이펙트 객체 끄집어내기
        GameObject slashObj = AttackSlashEffectPool.GetObject();
        // Integer Random.Range excludes its maximum, so the slash gets a whole-degree rotation
        // from 0 to 349.
        var rot = Random.Range(0, 350);
        slashObj.transform.eulerAngles = new Vector3(0, 0, rot);

        GameObject touchObj = AttackTouchEffectPool.GetObject();

        // Slash and touch each get their own offset of up to half a unit on x and y, so repeated
        // hits do not land exactly on top of each other.
        touchObj.transform.position =
            posToPlay + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0.0f);

        slashObj.transform.position =
            posToPlay + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0.0f);

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.7f).AppendCallback(() => { RetireHitEffect(slashObj, touchObj); });
    }

    public void PlaySoulAtkEffect()
    {
        // Turning the object off before turning it on makes every call re-enable it from an
        // inactive state, even while a previous soul attack is still showing.
        SoulAtkEffectObject.SetActive(false);
        SoulAtkEffectObject.SetActive(true);
    }

    public void RetireHitEffect(GameObject slash, GameObject touch)
    {
        AttackSlashEffectPool.RetireObject(slash);
        AttackTouchEffectPool.RetireObject(touch);
    }

    public void RetireSwordLineEffect(int index, GameObject swordLine)
    {
        SwordLinePools[index].RetireObject(swordLine);
    }

    // ====================================================================================================

    void CreateSoulAtkEffects(Transform playerTransform)
    {
        GameObject targetPrefab = Resources.Load<GameObject>(Path.Combine(prefabRootPath, SoulAtkEffectPath));
        SoulAtkEffectObject = GameObject.Instantiate<GameObject>(targetPrefab, playerTransform);
        SoulAtkEffectObject.SetActive(false);
    }

    void CreateSwordLines(Transform playerTransform)
    {
        // Pool들 생성
        GameObject[] swordLineGameobjects = new GameObject[SowrdLineSubPaths.Length];
        for (int i = 0; i < SowrdLineSubPaths.Length; i++)
        {
            // Prefabs are loaded in path order, so pool i uses Eff_SwordLine_i and gets the key
            // sword_line_i that SetSwordLineKind checks.
            swordLineGameobjects[i] = Resources.Load<GameObject>(Path.Combine(prefabRootPath, SowrdLineSubPaths[i]));
        }
        SwordLinePools = new EffectObjectPool[SowrdLineSubPaths.Length];
        for (int i = 0; i < SowrdLineSubPaths.Length; i++)
        {
            SwordLinePools[i] = new EffectObjectPool("sword_line_" + (i), playerTransform, swordLineGameobjects[i], 4);
        }
    }
    void CreateHitEffects(Transform playerTransform)
    {
        // Slash 로드
        var prefabTemp = Resources.Load<GameObject>(Path.Combine(prefabRootPath, TouchEffectPath));
        // These pools have no parent, so hit effects stay in world space where they were spawned.
        AttackTouchEffectPool = new EffectObjectPool(prefabTemp, 30);

        var prefabTemp2 = Resources.Load<GameObject>(Path.Combine(prefabRootPath, SlashEffectPath));
        AttackSlashEffectPool = new EffectObjectPool(prefabTemp2, 30);
    }

    Vector3 GetSwordLineCalbrationPos(EPlayerMotionType motionType)
    {
        // Any motion other than the four attacks gets a zero offset.
        Vector3 retVec = new Vector3();
        switch (motionType)
        {
            case EPlayerMotionType.Attack_0:
                retVec = new Vector3(0.6f, -0.3f, 0.0f);
                break;
            case EPlayerMotionType.Attack_1:
                retVec = new Vector3(1.4f, 0.3f, 0.0f);
                break;
            case EPlayerMotionType.Attack_2:
                retVec = new Vector3(-0.45f, 1.0f, 0.0f);
                break;
            case EPlayerMotionType.Attack_3:
                retVec = new Vector3(-0.9f, 0.0f, 0.0f);
                break;
            default:
                break;
        }
        return retVec;

    }
}

/// <summary>
/// Keeps a fixed set of effect objects: ActiveObjects holds the handed-out ones and InactiveObjects
/// the idle ones ready for reuse. Objects are created in a constructor and never destroyed here.
/// </summary>
public class EffectObjectPool
{
    /// <summary>
    /// Set only by the keyed constructor; pools built with the other constructor have a null key,
    /// so SetSwordLineKind leaves them untouched.
    /// </summary>
    private string Key;
    List<GameObject> AllObjects = new List<GameObject>();

    /// <summary>
    /// 활성중인 object들이 들어있는 리스트
    /// </summary>
    private List<GameObject> ActiveObjects = new List<GameObject>();

    /// <summary>
    /// 비활성화중인 object들이 들어있는 리스트
    /// </summary>
    private Stack<GameObject> InactiveObjects = new Stack<GameObject>();

    /// <summary>
    /// 원본의 사이즈. 경우에 따라 SetActive가 변할 수 있는데, 그때를 대비한 값.
    /// </summary>
    Vector3 originScale;

    // 참고 : 원본으로 쓰는 오브젝트는 코드에서는 Active 여부가 상관없는 듯 하다.
    public EffectObjectPool(GameObject targetObject, int poolLength)
    {
        // The prefab's scale is stored so GetObject can undo the random scaling that
        // PlayAttackEffect applies on each use.
        originScale = targetObject.transform.localScale;
        for (int i = 0; i < poolLength; i++)
        {
            GameObject newTemp = GameObject.Instantiate(targetObject);
            newTemp.SetActive(false);
            InactiveObjects.Push(newTemp);
            AllObjects.Add(newTemp);
        }
    }

    public EffectObjectPool(string key, Transform playerTransform, GameObject targetObject, int poolLength)
    {
        Key = key;
        originScale = targetObject.transform.localScale;
        for (int i = 0; i < poolLength; i++)
        {
            // Each copy is parented to the player transform, so local offsets apply relative to
            // the player and the copies move with it.
            GameObject newTemp = GameObject.Instantiate(targetObject, playerTransform);
            newTemp.SetActive(false);
            InactiveObjects.Push(newTemp);
            AllObjects.Add(newTemp);
        }
    }

    public void SetSwordLineKind(int sowrdKind_0or_1)
    {
        // Kind 0 loads the sword_line controllers and kind 1 the laser_line ones, replacing each
        // object's Animator controller; any other kind changes nothing.
        if (sowrdKind_0or_1 == 0)
        {
            // Loops over every object in the pool, active or not.
            for (int i = 0; i < AllObjects.Count; i++)
            {
                if(Key == "sword_line_0")
                {
                    AllObjects[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effact/eff_sword_line_0") as RuntimeAnimatorController;
                }
                if(Key == "sword_line_2")
                {
                    AllObjects[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effact/eff_sword_line_2") as RuntimeAnimatorController;
                }
                if(Key == "sword_line_3")
                {
                    AllObjects[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effact/eff_sword_line_3") as RuntimeAnimatorController;
                }
               
            }
        }
        else if (sowrdKind_0or_1 == 1)
        {
            for (int i = 0; i < AllObjects.Count; i++)
            {
                if(Key == "sword_line_0")
                {
                    AllObjects[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effact/_laser_line_0/eff_laser_line_0") as RuntimeAnimatorController;
                }
                if(Key == "sword_line_2")
                {
                    AllObjects[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effact/_laser_line_2/eff_laser_line_2") as RuntimeAnimatorController;
                }
                if(Key == "sword_line_3")
                {
                    AllObjects[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Effact/_laser_line_3/eff_laser_line_3") as RuntimeAnimatorController;
                }
            }
        }
    }

    public GameObject GetObject()
    {
        GameObject retObject;
        if (InactiveObjects.Count > 0)
        {
            GameObject tempObject = InactiveObjects.Pop();
            tempObject.SetActive(true);
            ActiveObjects.Add(tempObject);
            retObject = tempObject;
        }
        else
        {
            // Oldest active object is restarted and handed out again; it moves to the end of
            // ActiveObjects, listed once per hand-out.
            GameObject tempObject = ActiveObjects[0];
            ActiveObjects.RemoveAt(0);
            tempObject.SetActive(false);
            tempObject.SetActive(true);
            ActiveObjects.Add(tempObject);
            ActiveObjects.Add(tempObject);
            AllObjects.Add(tempObject); // 경우에 따라 풀의 길이를 늘리고 싶을때를 대비한 코드
            retObject = tempObject;
        }
        // Scale is reset on every hand-out, including when a still-active object is reused.
        retObject.transform.localScale = originScale;
        return retObject;
    }

    /// <summary>
    /// An object handed out more than once returns to the stack only when its last hand-out is retired.
    /// </summary>
    public void RetireObject(GameObject obj)
    {
        // An object that is not in the active list is ignored, so retiring it twice never pushes
        // it onto the stack twice.
        if (!ActiveObjects.Remove(obj) || ActiveObjects.Contains(obj))
            return;
        obj.SetActive(false);
        InactiveObjects.Push(obj);
    }
}
