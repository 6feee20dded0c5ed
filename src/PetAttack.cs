/*
 * Runs the equipped pet's automatic attack loop. Start_Attack computes a cooldown from the pet
 * strike speed stat and starts a coroutine that ticks it down while updating a fill image. When
 * the cooldown runs out, Do_Attack plays the element effect, damages the player's current mob and
 * starts the cycle again. Each tick starts the next coroutine link and stores it in
 * Currnt_Cor_Cooltimer, so Stop_Attack always halts the live one. The loop ends when Stop_Attack
 * is called or gm.dungeon_over is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetAttack : MonoBehaviour
{
    public GameManager gm;
    /// <summary>
    /// Seconds taken off cooltime per tick; the real wait per tick is this value times
    /// gm.time_mult.
    /// </summary>
    float gap;

    public float cooltime_origin;
    /// <summary>
    /// Remaining cooldown. cooltime_start keeps the full value and serves as the denominator for
    /// the fill ratio.
    /// </summary>
    public float cooltime;
    public float cooltime_start;
    public Image img_cooltime;

    public GameObject eff_fire;
    public GameObject eff_ice;
    public GameObject eff_earth;
    public GameObject eff_all;

    // 차지 코루틴
    public IEnumerator Currnt_Cor_Cooltimer;

    private void Awake()
    {
        gm = GameManager.instance;
        gap = 0.1f;
        cooltime_origin = 2f;
    }

    public void Start_Attack()
    {
        // Pet index 0 means no pet is equipped, so no timer starts.
        if(gm.pm.currnt_pet_num != 0)
        {
            if (Currnt_Cor_Cooltimer != null)
                StopCoroutine(Currnt_Cor_Cooltimer);

            // Each point of strike speed cuts 0.5% off the 2 s base. For example, speed 20 gives 2
            // × (1 − 0.1) = 1.8 s, which is about 18 ticks of 0.1.
            cooltime = cooltime_origin * (1f - gm.pm.stat_pet_strike_speed * 0.005f);
            cooltime_start = cooltime;
            Currnt_Cor_Cooltimer = Cor_Cooltimer();
            StartCoroutine(Currnt_Cor_Cooltimer);
        }
    }

    public void Do_Attack()
    {
        if (gm.player.ps == player_state.battle)
        {
            switch (gm.pm.pet[gm.pm.currnt_pet_num].pe)
            {
                default:
                    break;

                case pet_element.fire:
                    // Turning the effect off first makes re-enabling restart it, even if the last
                    // one is still showing.
                    eff_fire.SetActive(false);
                    eff_fire.SetActive(true);

                    gm.Play_SoundEff("fire");
                    break;

                case pet_element.water:
                    eff_ice.SetActive(false);
                    eff_ice.SetActive(true);

                    gm.Play_SoundEff("ice");
                    break;

                case pet_element.earth:
                    eff_earth.SetActive(false);
                    eff_earth.SetActive(true);
                    gm.Play_SoundEff("Crit_2");
                    break;
            }

            eff_all.transform.position = new Vector3(gm.player.transform.position.x, 0, 0);
            Eff_Slash e = ObjectPoolManager.GetInstance().slash_pool.PopObject() as Eff_Slash;
            e.transform.position = new Vector3(Player.instace.transform.position.x + 2f + Random.Range(-0.5f, 0.5f), -2.18f + Random.Range(-0.5f, 0.5f), 0f);

            Eff_Touch t = ObjectPoolManager.GetInstance().touch_pool.PopObject() as Eff_Touch;
            t.transform.position = new Vector3(Player.instace.transform.position.x + 1.5f + Random.Range(-0.5f, 0.5f), -2.18f + Random.Range(-0.5f, 0.5f), 0f);

            gm.player.mob.hp -= gm.pet_atk;

            if (gm.mm.obj_main_canvas.activeSelf && gm.om.tgl_dmg_info.isOn)
            {
                // 대미지 팝업창 이펙트
                gm.dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
                gm.nc.Changer(null, gm.pet_atk, gm.dmgpop.txt_dmg);
                gm.dmgpop.txt_dmg.color = new Color(0f, 0.47f, 0.8f);
                gm.dmgpop.img_critical.SetActive(false);
            }
        }

        // The cooldown restarts whether or not the player was in battle, so outside battle the
        // loop keeps running without dealing damage.
        Start_Attack();
    }

    public void Stop_Attack()
    {
        if (Currnt_Cor_Cooltimer != null)
            StopCoroutine(Currnt_Cor_Cooltimer);
    }

    IEnumerator Cor_Cooltimer()
    {
        yield return new WaitForSeconds(gap * gm.time_mult);

        cooltime -= gap;
        img_cooltime.fillAmount = cooltime / cooltime_start;

        if (cooltime > 0) {
            Currnt_Cor_Cooltimer = Cor_Cooltimer(); StartCoroutine(Currnt_Cor_Cooltimer);
        }
        else
        {
            Do_Attack();
        }

        if(gm.dungeon_over)
        {
            Stop_Attack();
        }
    }
}
