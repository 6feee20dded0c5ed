using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

/// <summary>
/// A monster in the fight. Two of them take turns: the one the player fights (Player.mob) and the
/// one waiting ahead (Player.wait_mob). When hp reaches 0 the kill goes to SpawnManager.Mob_Dead,
/// which refreshes the waiting monster; the two then swap and the player dashes to the new one.
/// </summary>
public class Monster : MonoBehaviour
{
    BigInteger _hp = new BigInteger("0");
    public BigInteger hp_origin = new BigInteger("0");
    public BigInteger drop_soul = new BigInteger("0");

    public bool god;
    public bool is_boss;
    public bool is_rift_boss;
    public bool named;
    public bool low_hp;

    public int lv;
    public string mob_name;
    public int hit_count;
    public mob_list kind;

    /// <summary>
    /// Remaining hp as a fraction of hp_origin, 0 to 1.
    /// </summary>
    public float hp_percent;

    /// <summary>
    /// At or below this fraction of its full hp the monster counts as low on hp.
    /// </summary>
    public float low_hp_percent = 0.3f;

    /// <summary>
    /// Seconds left to kill a boss: boss_time_origin, to which Run_Boss_Timer adds the boss relic and pets.
    /// </summary>
    public float boss_time;
    public float boss_time_origin = 30f;
    bool boss_timer_on;
    bool boss_timer_paused;

    public GameObject img;
    public Animator m_ani;
    public Shake m_shake;
    public Text txt_name;
    public Text txt_boss_time;
    public GameObject obj_monster_info;

    GameManager gm;

    void Awake()
    {
        gm = GameManager.instance;
    }

    public BigInteger hp
    {
        get { return _hp; }
        set
        {
            _hp = value;
            if (_hp <= 0 || hp_origin <= 0)
            {
                hp_percent = 0f;
            }
            else
            {
                hp_percent = _hp >= hp_origin ? 1f : (float)BigInteger.ToInt64(_hp * 10000 / hp_origin) / 10000f;
            }
            low_hp = hp_percent <= low_hp_percent;
            if (_hp <= 0 && gm != null && this == gm.sm.mob)
            {
                Dead();
            }
        }
    }

    /// <summary>
    /// Hands the kill to SpawnManager while this is still the player's monster, so the drop and
    /// the boss check read it. If a new monster was made ready, the two swap places and the player
    /// dashes on; otherwise the dungeon is over and the player stays.
    /// </summary>
    void Dead()
    {
        Stop_Boss_Timer();
        ObjectPoolManager.GetInstance().dead_pool.PopObject().transform.position = transform.position;
        if (gm.sm.gt == SpawnManager.game_type.field)
        {
            gm.rift_mgr.DropTicket();
            gm.rp_dun_mgr.Drop_Ticket();
        }

        gm.sm.Mob_Dead();

        is_boss = false;
        named = false;
        if (gm.sm.mob != this)
        {
            Monster next = gm.sm.mob;
            gm.player.mob = next;
            gm.player.wait_mob = this;
            transform.position = new Vector3(next.transform.position.x + 10f, transform.position.y, transform.position.z);
            gm.player.ps = player_state.move;
        }
    }

    public void Run_Boss_Timer()
    {
        boss_time = boss_time_origin + gm.arti_bosstime.lv * gm.arti_bosstime.arti_amount + gm.pm.stat_boss_time;
        boss_timer_on = true;
        boss_timer_paused = false;
        txt_boss_time.gameObject.SetActive(true);
        txt_boss_time.text = string.Format("{0:N1}", boss_time);
    }

    public void Pause_Boss_Timer()
    {
        boss_timer_paused = true;
    }

    public void Resume_Boss_Timer()
    {
        boss_timer_paused = false;
    }

    void Stop_Boss_Timer()
    {
        boss_timer_on = false;
        txt_boss_time.gameObject.SetActive(false);
    }

    /// <summary>
    /// A boss not killed in time leaves: the field turns to training (kills no longer move the
    /// stage on until the boss is called again) and an ordinary monster takes its place.
    /// </summary>
    void Update()
    {
        if (!boss_timer_on || boss_timer_paused)
        {
            return;
        }
        boss_time -= Time.deltaTime;
        txt_boss_time.text = string.Format("{0:N1}", boss_time > 0f ? boss_time : 0f);
        if (boss_time <= 0f)
        {
            Stop_Boss_Timer();
            is_boss = false;
            named = false;
            gm.sm.spawn_loop = true;
            gm.sm.Refresh();
        }
    }
}
