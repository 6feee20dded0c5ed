using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using System;
using JsonFx.Json;
using Keiwando.BigInteger;
using UnityEngine.UI;

/// <summary>
/// Pvp Battle 에서 라운드 진행 객체
/// </summary>
public class BattleUnit : MonoBehaviour
{
    private PvpUserInfo UserInfo;
    [SerializeField]
    public InstantBattleStat StatForBattle = null;
    private PvpAvatar AvatarForPvp = null;
    private PvpTeamType TeamType;
    private Coroutine AttackLoop = null;
    private BigIntStringfier bigIntStringFier = new BigIntStringfier();


    public void SetUp(PvpUserInfo userInfo, InstantBattleStat instantStat, PvpAvatar avatar, PvpTeamType teamType)
    {
        Debug.Log(userInfo.NickName);
        UserInfo = userInfo;
        StatForBattle = instantStat;
        AvatarForPvp = avatar; // 풀매니저에서 probul 이나 evul 아바타를 default_prefab을 꺼낸 contoller를 파라미터로 받기
        TeamType = teamType;

        AvatarForPvp.Initialize();

        // Setup HP UI
        AvatarForPvp.Hp_Bar_UI.SetName(userInfo.NickName);
        AvatarForPvp.Hp_Bar_UI.SetPointFillAmount(StatForBattle.HpCur, StatForBattle.HpMax);
        string hpDisplayStr = bigIntStringFier.ConverToAbridgedStr(StatForBattle.HpCur);
        AvatarForPvp.Hp_Bar_UI.SetPointText(hpDisplayStr);

        // Setup SkinData
        {
            string tempSkinJson = userInfo.SkinJson;
            UserSkinData tempSkinData = JsonUtility.FromJson<UserSkinData>(tempSkinJson);
            AvatarForPvp.SkinController.SyncSkinData(tempSkinData);
            AvatarForPvp.SetSwordChange(tempSkinData.SwordKind, tempSkinData.SwordSize);
        }
    }

    public void StartAction()
    {
        AttackLoop = StartCoroutine(AttackForever());
    }

    /// <summary>
    /// StopCoroutine with a null handle fails, so this is only valid after StartAction.
    /// </summary>
    public void StopAction()
    {
        StopCoroutine(AttackLoop);
        AttackLoop = null;
    }

    IEnumerator AttackForever()
    {
        while (true)
        {
            // AttackDelay("공격 속도") 가 '초' 단위로 명시되어 있다고 생각하면 됨. 0 이하일 경우 최소 대기시간 사용
            yield return new WaitForSeconds(StatForBattle.AttackDelay > 0 ? StatForBattle.AttackDelay : 0.01f);
            Attack();
        }
    }

    public void SoulAttack()
    {
        // 스킬 사용 모션 진행
        AvatarForPvp.AnimController.PlayMotion(EPlayerMotionType.soulatk);

        // 영혼검의 데미지는 기본공격의 2배 x 영혼검 상수
        BigInteger soulAtkBigInt = StatForBattle.AttackPower * 2;
        soulAtkBigInt *= StatForBattle.SoulAtkMult;
        AvatarForPvp.AnimController.PlayMotion(EPlayerMotionType.soulatk);
        AvatarForPvp.EffController.PlaySoulAtkEffect();

        // Damage always goes to the opposite team.
        PvpTeamType attackTeam = TeamType == PvpTeamType.Player ? PvpTeamType.Enemy : PvpTeamType.Player;
        PvpBattleManager.instance.SubmitAttack(soulAtkBigInt, attackTeam, EDamageType.SoulAtk);
    }

    public void Attack()
    {
        // 모션 진행
        AvatarForPvp.PlayAttackMotionRandomly();

        PvpTeamType attackTeam = TeamType == PvpTeamType.Player ? PvpTeamType.Enemy : PvpTeamType.Player;
        // 데미지 정산 생성 및 결정
        EDamageType attackType = EDamageType.Normal;
        BigInteger pendingAttackPower = StatForBattle.AttackPower;
        float critChance = StatForBattle.CriticalChance;
        // The upper bound is slightly over 1 so a chance of 1 always crits.
        float rand = UnityEngine.Random.Range(0.0f, 1.0001f);
        if (rand <= critChance)
        {
            attackType = EDamageType.Critical;
            // A multiplier of 0 would zero the damage, so it is treated as 1.
            pendingAttackPower *= (StatForBattle.CriticalMult == 0 ? 1 : StatForBattle.CriticalMult); // 치명타 배율이 0일수 없다. 
        }
        PvpBattleManager.instance.SubmitAttack(pendingAttackPower, attackTeam, attackType);

        // 스킬 게이지 카운팅
        StatForBattle.soulAtkGauge += StatForBattle.SoulAtkCharge;

        AvatarForPvp.Hp_Bar_UI.SetSoulGauge(StatForBattle.soulAtkGauge);

        // The gauge is shown before the reset, so a full bar appears for one attack; any overflow
        // past 1 is dropped.
        if (StatForBattle.soulAtkGauge >= 1)
        {
            SoulAttack();
            StatForBattle.soulAtkGauge = 0;
        }

    }


    /// <summary>
    /// Battle Manager는 BattleGround에 존재하는 UI에 바로 접근할 수 있어도, Unit에 바로 접근할 수 없음.
    /// </summary>
    public void ReceiveDamage(BigInteger damageValue, EDamageType damageType, string extraData = null)
    {
        // '회피' 하면 반환
        BigInteger attackPower = damageValue;
        float evasionChance = StatForBattle.EvasionChance;
        float random = UnityEngine.Random.Range(0.0f, 1.001f);

        if (random <= evasionChance)
        {
            return;
        }

        // '방어력' 차감
        float defPercent = StatForBattle.DefencePercent;
        // Defence is a fraction rounded to whole percent. For example, 0.255 gives 26, and 1000
        // damage becomes 740.
        int defPercentInt = Convert.ToInt32(defPercent * 100); // 문자열에서 변환 하기가 까다로우니까 감성코딩으로 해결
        BigInteger modAttackPower = attackPower * defPercentInt / 100;
        // Integer division can round the reduction to zero for small hits, in which case full
        // damage applies.
        if (modAttackPower != 0)
        {
            attackPower = attackPower - modAttackPower;
        }

        // HP 적용
        StatForBattle.HpCur -= attackPower;

        //  Ⅰ. Hp_live 정보 반영. HP UI 내부 텍스트 반영.
        string hpDisplayStr = bigIntStringFier.ConverToAbridgedStr(StatForBattle.HpCur);
        AvatarForPvp.Hp_Bar_UI.SetPointText(hpDisplayStr);

        //  Ⅱ. 상대 Hp 바 갱신
        AvatarForPvp.Hp_Bar_UI.SetPointFillAmount(StatForBattle.HpCur, StatForBattle.HpMax);

        // 피격시 이펙트 진행
        AvatarForPvp.EffController.PlayHitEffect(AvatarForPvp.PosHitEffectToPop);


        // 데미지 텍스트 팝업
        PvpBattleManager.instance.DisplayDamageEffect(AvatarForPvp.PosDamTextToPop, attackPower.ToString(), damageType);

        // 사망했는지 확인
        CheckIsDied();
    }

    private void CheckIsDied()
    {
        // Reported on every hit at or below zero, so the manager may be told more than once.
        if (StatForBattle.HpCur <= 0)
        {
            // 이 유닛이 죽었다고 알리기.
            PvpBattleManager.instance.OnUnitDie(TeamType);
        }
    }

}
