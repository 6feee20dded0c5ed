/*
 * Counts down a random 60 to 69 ticks in the field, then shows the flying gem with one of two
 * animations. Catching it grants 3 to 7 gems and restarts the countdown. Each tick starts a new
 * coroutine and stores it in Cor_Current_Timer, so Disable and Reset stop the latest one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a flying gem after a random delay in the field. Catching it gives gems and may
/// open the bot check.
/// </summary>
public class RubyFly : MonoBehaviour
{
    public GameObject obj_rubyfly;
    public ParticleSystem eff_ruby;
    public GameObject eff_round;

    public Animator ani_fly;
    public float flytime_origin;
    public float flytime;
    public float botCheckerChance;

    GameManager gm;
    IEnumerator Cor_Current_Timer;

    void Awake()
    {
        // Overrides any Inspector value with a 5 percent chance per catch.
        botCheckerChance = 5f;
        gm = GameManager.instance;

        if (gm.sm.gt == SpawnManager.game_type.field)
        {
            Reset();
        }
    }

    public void Get_Fly()
    {
        //루비의 갯수.
        int rand = Random.Range(3, 8);
        // Integer Random.Range excludes its upper bound, so 3 to 7 gems; the burst emits as many
        // particles as gems granted.
        gm.ruby += rand;
		eff_ruby.transform.localPosition = obj_rubyfly.transform.localPosition;
		eff_ruby.maxParticles = rand;
        eff_ruby.gameObject.SetActive(true);
        obj_rubyfly.SetActive(false);
        eff_round.transform.localPosition = obj_rubyfly.transform.localPosition;
        eff_round.SetActive(true);
        gm.Play_SoundEff("Cash");
		gm.info.total_rubyfly++;
		gm.info.info_total_rubyfly.text = string.Format("{0:N0}", gm.info.total_rubyfly);
		gm.daily_quest.count[9]++;
		Reset(); //이후 타이머 리셋

        // rand2 is 0 to 99, so 5 > rand2 holds for 0 to 4, five chances in a hundred, and only
        // while the boss timer is hidden in the field.
        if (!gm.sm.mob.txt_boss_time.gameObject.activeSelf)
        {
            int rand2 = Random.Range(0, 100);
            if (botCheckerChance > rand2 && gm.sm.gt == SpawnManager.game_type.field)
            {
                gm.bc.Open_BotChecker(BotCheckerType.ruby_fly);
            }
            
        }
    }

    /// <summary>
    /// In the field a fresh countdown starts; in any other mode the running timer is stopped and
    /// the gem and effect are hidden.
    /// </summary>
    public void Reset()
    {
        switch (gm.sm.gt)
        {
            case SpawnManager.game_type.field:
                flytime_origin = Random.Range(60, 70);
                flytime = flytime_origin;
                Cor_Current_Timer = Cor_Timer();
                StartCoroutine(Cor_Current_Timer);
                break;
            default:
                if (Cor_Current_Timer != null) StopCoroutine(Cor_Current_Timer);
                eff_ruby.gameObject.SetActive(false);
                obj_rubyfly.SetActive(false);
                break;
        }


    }

    public void Disable()
    {
        if (Cor_Current_Timer != null) StopCoroutine(Cor_Current_Timer);
        eff_ruby.gameObject.SetActive(false);
        obj_rubyfly.SetActive(false);
    }

    /// <summary>
    /// Starts a new timer without resetting flytime, so a countdown stopped by Disable continues
    /// where it left off.
    /// </summary>
    public void Resume()
    {
        Cor_Current_Timer = Cor_Timer();
        StartCoroutine(Cor_Current_Timer);
    }

    IEnumerator Cor_Timer()
    {
        // Ticks wait time_mult seconds and the animator runs at 1/time_mult, so with time_mult 0.5
        // ticks come every 0.5 seconds and the gem animates at double speed.
        yield return new WaitForSeconds(1f * gm.time_mult);
        flytime--;
        if (flytime > 0)
        {
            Cor_Current_Timer = Cor_Timer();
            StartCoroutine(Cor_Current_Timer);
        }
        else
        {
            //루비 날라다니는 종류를 랜덤하게 정하기.
            int rand2 = Random.Range(0, 2);
            ani_fly.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("animation/RUBY_FLY_" + rand2);
            obj_rubyfly.SetActive(true);
            obj_rubyfly.GetComponent<Animator>().speed = 1f / gm.time_mult;
        }
    }

}
