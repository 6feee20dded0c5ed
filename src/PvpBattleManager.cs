/*
 * Runs a PvP duel between two BattleUnit components that it adds to its own GameObject.
 * SubmitAttack routes damage to the unit of the targeted team, and units report deaths through
 * OnUnitDie, which records them and starts one delayed check. That check ends the duel and names a
 * winner when a death was recorded. EndBattle stops both units and clears the coroutine handle so
 * a later death can start a new check. The static instance points at the last PvpBattleManager to
 * run Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PvpBattleManager : MonoBehaviour
{

    public static PvpBattleManager instance;
    public bool IsBattleReady = false;


    BattleUnit MyUnit;
    BattleUnit EnemyUnit;

    [SerializeField]
    PvpAvatar MyAvatar;
    [SerializeField]
    PvpAvatar EnemyAvatar;

    PvpUserInfo MyInfo;
    PvpUserInfo EnemyInfo;
    DamageTextPopper DamTxtPopper;

    Coroutine CorLoopForCheckDie;

    bool IsMyDead = false;
    bool IsEnemyDead = false;
    private void Awake()
    {
        instance = this;
        MyUnit = this.gameObject.AddComponent<BattleUnit>();
        EnemyUnit = this.gameObject.AddComponent<BattleUnit>();

        DamTxtPopper = new DamageTextPopper();
        DamTxtPopper.Initialize(20);
    }

    public void SetMyInfo(PvpUserInfo myUserInfo)
    {
        MyInfo = myUserInfo;
    }

    public void StartDuel()
    {
        EnemyUnit.StartAction();
        MyUnit.StartAction();

        IsBattleReady = false;
    }
    public void StopDuel()
    {
        MyUnit.StopAction();
        EnemyUnit.StopAction();
    }

    /// <summary>
    /// A death flag left true from the previous duel would decide the next duel's winner at its
    /// first death check.
    /// </summary>
    public void ResetDuel()
    {
        IsMyDead = false;
        IsEnemyDead = false;
        EnemyInfo = null;
        RequestGhostUser();
    }

    public void RequestGhostUser()
    {
    }

    /// <summary>
    /// Any team value other than Player or Enemy is ignored.
    /// </summary>
    public void SubmitAttack(Keiwando.BigInteger.BigInteger damageValue, PvpTeamType targetTeamType , EDamageType damageType= EDamageType.Normal , string extraDataStr = null)
    {
        switch (targetTeamType)
        {
            case PvpTeamType.Player:

                MyUnit.ReceiveDamage(damageValue , damageType);
                break;
            case PvpTeamType.Enemy:
                EnemyUnit.ReceiveDamage(damageValue, damageType);
                break;

        }
        
    }

    public void OnUnitDie(PvpTeamType team)
    {
        switch (team)
        { 
            case PvpTeamType.Player:
            IsMyDead = true;
            break;
            case PvpTeamType.Enemy:
            IsEnemyDead = true;
            break;
        }

        // Only one check runs at a time: a second death reported while it is pending just sets its
        // flag, and the check reads both flags when it finishes.
        if(CorLoopForCheckDie == null )
        CorLoopForCheckDie = StartCoroutine(LoopDieDecision());
    }

    public void DisplayDamageEffect(Vector3 startPos , string damValue , EDamageType damType)
    {
        DamTxtPopper.PopDamageText(startPos , damValue , damType);
    }

    /// <summary>
    /// Applies the nickname, and the sword kind and size parsed from the user's SkinJson, to the
    /// given avatar.
    /// </summary>
    void SyncAvatar(ref PvpAvatar pvpAvatar , PvpUserInfo userInfo)
    {
        pvpAvatar.Hp_Bar_UI.SetName(userInfo.NickName);
        UserSkinData skinData = JsonUtility.FromJson<UserSkinData>(userInfo.SkinJson);
        pvpAvatar.SetSwordChange(skinData.SwordKind ,skinData.SwordSize);
        
    }

    /// <summary>
    /// Parses StatJson into a BattleStat with JsonUtility and converts that into the stat object
    /// used during battle.
    /// </summary>
    InstantBattleStat CreateStat(PvpUserInfo userInfo)
    {
        string statStr = userInfo.StatJson;
        BattleStat myStat = JsonUtility.FromJson<BattleStat>(statStr);
        return myStat.ToInstantBattleStat();
    }

    IEnumerator LoopDieDecision()
    {
        // Waiting three frames lets a death on the other side during those frames be recorded, so
        // a double death is judged together. The yields also ensure StartCoroutine has returned
        // and CorLoopForCheckDie is assigned before EndBattle passes it to StopCoroutine.
        for (int i = 0; i < 3; i++)
        {

            yield return null;
        }
        // The player dead (alone or with the enemy) makes Enemy the winner, only the enemy dead
        // makes Player the winner, and no death stops with no winner.
        if(IsMyDead == true)
        {
            EndBattle(PvpTeamType.Enemy);
        }
        else if(IsEnemyDead == true)
        {
            EndBattle(PvpTeamType.Player);
        }
        else
        {
            EndBattle();
        }

    }
    /// <summary>
    /// 승리자 없이 그냥 멈춤.
    /// </summary>
    private void EndBattle()
    {
        // Stops the very coroutine that called this method, and clears the handle so OnUnitDie can
        // start a fresh check.
        StopCoroutine(CorLoopForCheckDie);
        CorLoopForCheckDie = null;
        StopDuel();
    }

    /// <summary>
    /// Same shutdown as the no-winner overload, followed by a branch on the winning team.
    /// </summary>
    private void EndBattle(PvpTeamType winner)
    {
        StopCoroutine(CorLoopForCheckDie);
        CorLoopForCheckDie = null;
        StopDuel();
        switch (winner)
        {
            case PvpTeamType.Player:
               

                break;

            case PvpTeamType.Enemy:

            
                break;


        }
    }

   


    

}
