/*
 * Controls the player character through the ps property, whose setter starts and stops animations,
 * helper attacks, boss timers and the movement coroutine. Entering move starts Cor_Move_Action,
 * which steps each frame toward a point 2.5 units left of the current monster and scrolls the
 * background. On arrival it lands a dash attack and switches to battle, unless the monster changed
 * or a rebirth is active. Dash_Attack rolls a crit, subtracts damage from the monster, shows a
 * pooled damage popup and counts the hit for quests. Make_Default lays out player, monsters, floor
 * blocks and walls at fixed start positions.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Player : MonoBehaviour
{
    [SerializeField] int _kill_count;

    

    public Text txt_killcount;

    /// <summary>
    /// Every write refreshes the kill counter label, so txt_killcount must be assigned before the
    /// first set.
    /// </summary>
    public int kill_count
    {
        get {
            return _kill_count; }

        set {
            _kill_count = value; 
            txt_killcount.text = string.Format("{0} / 10", kill_count);
        }
    }

    public Monster void_mob;
    public Monster wait_mob;
    public Monster mob;

    public Vector3 battle_position;

    public GameObject eff_dust;
    public GameObject eff_sonic;


    public GameObject obj_sword;
    public GameObject obj_helmet;

    public ParticleSystem eff_shadow;
    public Animator shadow;


    public GameObject eff_soul_atk;

    public GameObject[] eff_dash_slash;
    public GameObject eff_spike;

    public SpriteRenderer img_helmet;
    public SpriteRenderer img_back;
    public SpriteRenderer img_hand;


    /// <summary>
    /// Set in Awake to the latest Player, which is also registered as gm.player.
    /// </summary>
    public static Player instace;
    GameManager gm;


    float player_mob_distance = 2.5f;

    public Vector3 pp
    {
        get { return transform.position; }
    }

    int dash_num;

    public bool encount;

    void Awake()
    {
        instace = this;
        gm = GameManager.instance;
        gm.player = instace;
        bg_move_repeat = 3;

        for (int i = 0; i < eff_dash_slash.Length; i++)
        {
            // eff_dash_slash_size_origin is not allocated here, so it must already have at least
            // as many slots as eff_dash_slash.
            eff_dash_slash_size_origin[i] = eff_dash_slash[i].transform.localScale;
        }
        current_dash_dmg = new BigInteger("0");
    }

    [SerializeField]
    player_state _ps;
    public player_state ps
    {
        get
        {
            return _ps;
        }
        set
        {
            _ps = value;
            // The side effects run on every assignment, even when the state is unchanged.
            switch (ps)
            {
                case player_state.battle:
                    gm.mob.obj_monster_info.SetActive(true);
                    AttackMotion.PlayAttackMotion("Stand");

                    gm.melee_helper_mgr.Stand();
                    gm.range_helper_mgr.Stand();

                    // The boss timer starts only on the first battle entry against a boss at or
                    // above the highest reached level; encount then blocks repeats until Reset.
                    if (mob.is_boss && gm.sm.monster_lv >= gm.sm.highest_lv&&!encount)
                    {
                        if (mob.named)
                        {
                            mob.Run_Boss_Timer();
                        }
                        else
                        {
                            mob.Run_Boss_Timer();
                        }
                    }
             
                    encount = true;
                    break;
                case player_state.move:
                    // The monster's health is restored whenever the player starts moving toward
                    // it.
                    mob.hp = mob.hp_origin;
                    gm.mob.obj_monster_info.SetActive(false);
                    eff_shadow.Play();

                    // Stopping all coroutines first leaves only the new move chain running.
                    StopAllCoroutines();

                    Cor_Current_Move_Action = Cor_Move_Action();
                    StartCoroutine(Cor_Current_Move_Action);

                    Dash_Motion();

                    gm.melee_helper_mgr.Dash();
                    gm.range_helper_mgr.Dash();

                    if(gm.perkSuperMgr.IsPerkActive(EPerkType.Shadow, 0) && gm.perkSuperMgr.perk_shadow.shadow_cur != null) {
                        gm.perkSuperMgr.perk_shadow.shadow_cur.Play_Anim_Dash();
                    }

                    obj_sword.transform.localPosition = new Vector3(-1.75f, -2.12f, 0f);
                    obj_sword.transform.eulerAngles = new Vector3(0, 0, -90f);

                    break;
                case player_state.idle:
                    // Movement halts in idle; attacks also stop, but only while a rebirth is
                    // active.
                    StopAllCoroutines();
                    if (gm.rebirth_mgr.rebirth_active)
                    {
                        gm.pm.pa.Stop_Attack();

                        if (gm.melee_helper_mgr.current_helper_num != 0)
                        {
                            gm.melee_helper_mgr.Stop_Atk();

                        }

                        if (gm.range_helper_mgr.current_helper_num != 0)
                        {
                            gm.range_helper_mgr.Stop_Atk();
                        }
                    }

                    break;
                case player_state.none:
                    gm.pm.pa.Stop_Attack();

                    // Stopping the newest move step ends the chain, because each step starts the
                    // next only after its own yield.
                    if (Cor_Current_Move_Action != null)
                    {
                        StopCoroutine(Cor_Current_Move_Action);
                    }
                    break;
                case player_state.stop:
                    Stop_All_Attacks();
                    break;
            }
        }
    }
    /// <summary>
    /// Moving toward a monster also counts as being in battle.
    /// </summary>
    public bool isOnBattle
    {
        get
        {
            if (ps == player_state.battle) { return true; }
            if (ps == player_state.move) { return true; }

            return false;
        }
    }



    public void Reset()
    {
        encount = false;
        // Setting none stops the basic attack and the current move step.
        ps = player_state.none;

        battle_position = new Vector3(0, 0, 0);
    }

    public float dash_speed;
    public int bg_move_repeat;
    public float time_speed;
    public float add_time_speed;

    /// <summary>
    /// Always holds the most recent step of the move chain, so Stop_Dash and the none state can
    /// cancel the whole chain.
    /// </summary>
    public IEnumerator Cor_Current_Move_Action;

    int dash_times;

    public Vector3[] eff_dash_slash_size_origin;

    IEnumerator Cor_Move_Action()
    {
        if (ps != player_state.stop)
        {


            // 전투 적정 거리 = 몬스터 X좌표 - 2.5f.
            battle_position = new Vector3(mob.transform.position.x - player_mob_distance, 0f, 0f);
            // Each step is (deltaTime + 0.02) * dash_speed: with dash_speed 10 at 0.016 s per
            // frame the player covers 0.36 units. MoveTowards lands exactly on the target once it
            // is within that distance, so the equality check below can end the chain.
            transform.position = Vector3.MoveTowards(transform.position, battle_position, (Time.deltaTime + 0.02f) * dash_speed);
            // (딜레이시간 + 0.02) * 대쉬수치 = 배경이 움직이는 속도
            for (int a = 0; a < bg_move_repeat; a++)
            {
                // bg_move_repeat, set to 3 in Awake, sets how many block moves happen each frame.
                gm.bm.Block_Move();

            }
            gm.bm.MoveMidBackGround();

            yield return new WaitForEndOfFrame();
            // Each frame a fresh coroutine continues the walk and replaces
            // Cor_Current_Move_Action, rather than one coroutine looping.
            if (transform.position != battle_position)
            {
                Cor_Current_Move_Action = Cor_Move_Action();
                StartCoroutine(Cor_Current_Move_Action);
            }
            else
            {
                
                Monster cur_mob = this.mob; // 움직이는 도중 캐릭터가 바뀔 수 있는 트리거가 존재하므로, 확인시켜줌
                Dash_Attack();
                if (this.mob != cur_mob)
                {
                    yield break;
                }

                // During a rebirth the player stays in the move state after the dash.
                if (gm.rebirth_mgr.rebirth_active == false)
                {
                    ps = player_state.battle;
                }
            }
        }
    }

    /// <summary>
    /// 배경 이동을 멈춤
    /// </summary>
    public void Stop_Dash()
    {
        if(Cor_Current_Move_Action != null)
        {
            StopCoroutine(Cor_Current_Move_Action);
        }
    }

   IEnumerator Cor_Chain_Move()
    {
        // After 5 seconds, setting none and then move stops the current step and starts a new
        // approach.
        yield return new WaitForSeconds(5f);
        ps = player_state.none;
        ps = player_state.move;
    }

    public void Make_Default()
    {
        transform.position = new Vector3(0.0f, 0, 0);
        mob.transform.position = new Vector3(transform.position.x + 2f, 0, 0);
        wait_mob.transform.position = new Vector3(transform.position.x + 12f, 0, 0);
        // Floor blocks are spaced 3 apart from x = -12, so index 8 lands at 12 and becomes
        // first_block; this needs at least nine blocks.
        Vector3 o_p = gm.bm.floor_block[0].transform.position;
        for(int i = 0; i < gm.bm.floor_block.Length; i++)
        {
            int a = -12 + (3 * i);
            gm.bm.floor_block[i].transform.position = new Vector3(a, o_p.y, o_p.z);
        }
        gm.bm.first_block = gm.bm.floor_block[8];
        gm.bm.last_block = gm.bm.floor_block[0];

        Vector3 o_p2 = gm.bm.wall[0].transform.position;
        for (int i = 0; i < gm.bm.wall.Length; i++)
        {
            // Walls are spaced 8 apart from x = -16; index 4 at 16 becomes first_wall, so at least
            // five walls are needed.
            int a = -16 + (8 * i);
            gm.bm.wall[i].transform.position = new Vector3(a, o_p2.y, o_p2.z);
        }
        gm.bm.first_wall = gm.bm.wall[4];
        gm.bm.last_wall = gm.bm.wall[0];
    }

    bool is_dash_crit;
    BigInteger current_dash_dmg;
    float ran_dash_crit;

    // 공격.. Dash에 붙여놓음
    void Dash_Attack()
    {
        if (ps != player_state.stop && gm.rebirth_mgr.rebirth_active == false)
        {
            // 갓모드 제거
            mob.god = false;


            is_dash_crit = false;
            current_dash_dmg = gm.dash_attack_power;
            if(gm.dash_crit_chacne > 0)
            {
              // The int overload of Random.Range gives 0 to 99, and a roll equal to the chance
              // still crits, so a chance of 10 crits on 11 of the 100 values.
              ran_dash_crit = Random.Range(0, 100);
                if(ran_dash_crit <= gm.dash_crit_chacne)
                {
                    current_dash_dmg = gm.dash_crit_dmg;
                    is_dash_crit = true;
                }
            }


            // Checked before the subtraction, so the event fires only when this hit leaves the
            // monster alive.
            if (mob.hp > current_dash_dmg)
            {

                GameEventDetector.Instance.OnEventInvoke(GameEventType.OnDashAtkNotExecute);
            }
            mob.hp -= current_dash_dmg;



            // 자유롭게 각각의 데미지를 표시 시켜주게 함
            if (gm.mm.obj_main_canvas.activeSelf && gm.om.tgl_dmg_info.isOn)
            {
                // The popup comes from the shared pool and is set up in place, including its crit
                // colour and bubble.
                Eff_DmgPop dmg_pop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
                gm.nc.Changer(null, current_dash_dmg, dmg_pop.txt_dmg);

                if (is_dash_crit)
                {
                    dmg_pop.txt_dmg.color = Color.yellow;
                }

                if (gm.om.tgl_crit_bubble.isOn)
                {
                    if (is_dash_crit)
                    {
                        dmg_pop.img_critical.SetActive(true);
                    }
                }
                else
                {
                    dmg_pop.img_critical.SetActive(false);
                }

            }

            if (gm.om.tgl_camera_shake.isOn)
            {
                gm.camera_shake.shake = 0.3f;
            }

            // 일퀘 대쉬 연타 카운팅
            gm.daily_quest.count[0]++;
            gm.qc.Add_Count_Atk_Count();
        }
    }


    // 대쉬 모션 스프라이트 애니매이션 파트를 담당
    int a;
                     int b;
 int c;
    void Dash_Motion()
    {

         // a, b and c persist between calls, with b holding the last choice. Random.Range(0, 2)
         // yields 0 or 1 and rerolls while it equals b, so the choice strictly alternates,
         // starting with 1 because b begins at 0.
         a = Random.Range(0, 2);
        while (a == b)
        {
            a = Random.Range(0, 2);
        }
        if (a != b)
        {
            c = a;

        }
        b = c;

        string s = string.Format("Dash_{0}", c);
        AttackMotion.PlayAttackMotion(s);
        // Turning the slash off and on again restarts it even while it is still playing.
        eff_dash_slash[c].SetActive(false);
        eff_dash_slash[c].SetActive(true);
    }

    public void Start_All_Attacks()
    {
        gm.pm.pa.Start_Attack();
        // Each helper manager is called only when at least one helper of that kind is present.
        if (gm.melee_helper_mgr.current_helper_num != 0)
            gm.melee_helper_mgr.Start_Atk();
        if (gm.range_helper_mgr.current_helper_num != 0)
            gm.range_helper_mgr.Start_Atk();
    }
    public void Stop_All_Attacks()
    {
        // Stopping also ends the dash walk, while Start_All_Attacks starts no walk.
        Stop_Dash();
        gm.pm.pa.Stop_Attack();
        if (gm.melee_helper_mgr.current_helper_num != 0)
            gm.melee_helper_mgr.Stop_Atk();
        if (gm.range_helper_mgr.current_helper_num != 0)
            gm.range_helper_mgr.Stop_Atk();
    }
}
