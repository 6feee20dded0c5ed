/*
 * Keeps a saved play-time counter and a taps-per-second readout. Awake seeds the counter from
 * PlayerPrefs and starts two coroutines. The first adds one real-time second, reports it and saves
 * it unless a cloud data load is pending, then refreshes the info panel. The second shows
 * touch_count and resets it at each interval.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DevManager : MonoBehaviour
{
	public Text txt_playtime;
	public Text txt_instance_playtime;
	public int touch_count;
	public Text txt_touch;
	public Text txt_debug;
	public int touch_count_max;
	public string play_time_savename;
	public string current_mob_hp;
	public string current_mob_drop_soul;
	private GameManager gm;
	public int _new_playtime;
	private IEnumerator Cor_Current_PlayTimer;

	private void Awake()
	{
		this.gm = GameManager.instance;
		if (!PlayerPrefs.HasKey(this.play_time_savename))
		{
			PlayerPrefs.SetInt(this.play_time_savename, 0);
		}
		this.new_playtime = PlayerPrefs.GetInt(this.play_time_savename);
		this.Cor_Current_PlayTimer = this.Cor_PlayTimer();
		base.StartCoroutine(this.Cor_Current_PlayTimer);
		base.StartCoroutine(this.Cor_TouchPerSec());


		this.gm.server.current_language = Application.systemLanguage.ToString();
	}

	public int new_playtime
	{
		get
		{
			return this._new_playtime;
		}
		set
		{
			// Clamped to 0 through 360000000 seconds, which is 100000 hours.
			this._new_playtime = Mathf.Clamp(value, 0, 360000000);
		}
	}

	private IEnumerator Cor_PlayTimer()
	{
		for (;;)
		{
			yield return new WaitForSecondsRealtime(1f);
			if (!this.gm.cloud.id_data_load)
			{
				this.new_playtime++;

				this.gm.qc.Add_Play_Time_Count();
				PlayerPrefs.SetInt(this.play_time_savename, this.new_playtime);
			}
			this.RefreshPlayTime();
		}
	}

	public void RefreshPlayTime()
	{
		int num = this.new_playtime / 3600;
		if (this.gm.info.win_info.activeSelf)
		{

			// Argument 0 is the minutes within the hour: 3725 s gives hours 1, minutes 62-60=2 and
			// seconds 5, shown as 01 : 02 : 05.
			this.gm.info.info_total_play_time.text = string.Format("{2:00} : {0:00} : {1:00}", -1 * (num * 60 - this.new_playtime / 60), this.new_playtime % 60, this.new_playtime / 3600);
		}
	}

	private IEnumerator Cor_TouchPerSec()
	{
		yield return new WaitForSeconds(1f * this.gm.time_mult);
		this.txt_touch.text = string.Format("{0}/s", this.touch_count);
		this.touch_count = 0;
		// Restarts itself each cycle, so a changed time_mult applies to the next wait.
		base.StartCoroutine(this.Cor_TouchPerSec());
		yield break;
	}

	public void AddDebugText(string content)
	{
		this.txt_debug.text = string.Format("{0}\n{1}", this.txt_debug.text, content);
	}
}
