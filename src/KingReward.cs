/*
 * Pays ruby for reaching new stages. Check_Reward pays once per group of ten monster levels,
 * tracked in reward_record. CheckKingsReward pays whenever monster_lv passes the highest stage
 * already rewarded, which is kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class KingReward : MonoBehaviour
{
	private GameManager gm;

	public string reward_record_savename;
	public int max_reward_world;

	public GameObject obj_window;
	public Text txt_reward;

	public int[] reward_record;
	public int[] data_reward;

	public int highestRewardedStage;//대륙보상을 받은 가장 높은 층수
	public readonly string HIGHEST_REWARDED_STAGE_SAVENAME = "kings_reward_highest_rewarded_stage";

	int reward;

	void Awake()
	{
		gm = GameManager.instance;
		max_reward_world = reward_record.Length;
	}

	void Start()
	{
		if(!PlayerPrefs.HasKey(HIGHEST_REWARDED_STAGE_SAVENAME))
		{
			// On the first run the mark starts at the current highest level, so stages already
			// reached pay nothing.
			PlayerPrefs.SetInt(HIGHEST_REWARDED_STAGE_SAVENAME, gm.sm.highest_lv);
		}
		highestRewardedStage = PlayerPrefs.GetInt(HIGHEST_REWARDED_STAGE_SAVENAME);
	}

	public void Check_Reward()
	{
		// The group index is monster_lv / 10. Every fifth group pays 1000 and the others pay 100,
		// so monster_lv 57 gives group 5 and 1000.
		if (gm.sm.monster_lv / 10 < max_reward_world && reward_record[gm.sm.monster_lv / 10] == 0)
		{
			int mapnum = gm.sm.monster_lv / 10;
			obj_window.SetActive(false);
			obj_window.SetActive(true);
			gm.Play_SoundEff("Cash");
			if (mapnum % 5 == 0)
			{
				reward = 1000;
			}
			else
			{
				reward = 100;
			}
			txt_reward.text = string.Format("+{0}", reward);
			gm.ruby += reward;
			reward_record[mapnum] = 1;
			PlayerPrefs.SetInt(reward_record_savename + mapnum, reward_record[mapnum]);
		}
	}

	public void CheckKingsReward()
	{
		//한번도 찍지 않은 층수일때
		if(gm.sm.monster_lv > highestRewardedStage)
		{
			int mapnum = gm.sm.monster_lv / 10;
			if (mapnum % 5 == 0)
			{
				reward = 1000;
			}
			else
			{
				reward = 100;
			}
			gm.ruby += reward;

			//중복 에스 방지
			if(!obj_window.activeSelf)
			{
				// The handler is registered only while the window is closed, so it is not added
				// again while a reward is already on screen.
				OnEsc callback = new OnEsc();
				callback.AddListener(() => { obj_window.SetActive(false); });
				EscapeKeyHandler.instance.AddEscDelgate(callback);
			}
			obj_window.SetActive(false);
            obj_window.SetActive(true);
            txt_reward.text = string.Format("+{0:N0}", reward);
            gm.Play_SoundEff("Cash");

			// The mark moves one past highest_lv, not past monster_lv.
			highestRewardedStage = gm.sm.highest_lv + 1;
			PlayerPrefs.SetInt(HIGHEST_REWARDED_STAGE_SAVENAME, highestRewardedStage);
		}
	}
}
