/*
 * Runs the dungeon entry window. It shows random NPC lines that never repeat the previous pick,
 * and keeps two toggles (dungeon loop and auto exit) saved in PlayerPrefs as 1 or 0, with green or
 * red indicators. It also handles the give-up window through the escape-key stack and marks each
 * dungeon that still has tickets. Awake loads localized lines and saved states before Start sets
 * the labels. The touch reaction swaps in a shy portrait and counts touches. A second later it
 * closes the dungeon window if that window is still open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DungeonManager : MonoBehaviour
{
	/// <summary>
	/// Resolves GameManager.instance on every access, so the singleton must exist before this Awake
	/// runs.
	/// </summary>
	GameManager gm { get { return GameManager.instance; } }

	public GameObject win_dungeon;
	public GameObject obj_chat_bubble;
	public GameObject win_give_up;
	public Text txt_line;
	public Image img_fighter;

	public string[] data_dialog_use;
	public string[] data_dialog_enter;
	public string[] data_dialog_boobs;
	private int use_chat_num;
	private int enter_chat_num;
	private int boobs_chat_num;

    private int boobs_touch = 0;
    public string boobs_touch_savename;

    public bool dungeon_loop = false;
    public bool auto_exit = false;
    public bool isBoobsTouched = false;
    [HideInInspector] public string dungeon_loop_savename;
    public string auto_exit_savename;

	public GameObject btn_dungeon_loop;
	public GameObject btn_auto_exit;

	public Image img_loop;
	public Text txt_loop;
	public Image img_auto_exit;
	public Text txt_auto_exit;
	public Image imgDungeonLoopMainCover;
	public Image img_loop_main;
	public Text txt_loop_main;

	public Image[] imgOpenDungeonMark;

	private void Awake()
	{
		dungeon_loop_savename = "dungeon_loop";
		auto_exit_savename = "dungeon_auto_exit";
		// Only the enter array is resized to the localized count; data_dialog_boobs keeps its
		// inspector length, which decides how many indexes are read from ld_npc_dungeon_boobs.
		data_dialog_enter = new string[gm.ep.ld_npc_dungeon.Count];
		for (int i = 0; i < gm.ep.ld_npc_dungeon.Count; i++)
		{
			gm.Language_Changer(gm.ep.ld_npc_dungeon, i, ref data_dialog_enter[i]);
		}
		for (int i = 0; i < data_dialog_boobs.Length; i++)
        {
			gm.Language_Changer(gm.ep.ld_npc_dungeon_boobs, i, ref data_dialog_boobs[i]);
		}
		// -1 marks "nothing shown yet", so the first pick in each Dialog method never has to
		// reroll.
		use_chat_num = -1;
		enter_chat_num = -1;
		boobs_chat_num = -1;

		if (!PlayerPrefs.HasKey(boobs_touch_savename))
		{
			PlayerPrefs.SetInt(boobs_touch_savename, 0);
		}

		boobs_touch = PlayerPrefs.GetInt(boobs_touch_savename);

		// Both loaders call Enable/Disable methods that recolor images and toggle btn_auto_exit,
		// so those references must be assigned before Awake.
		Load_Dungeon_Loop();
        Load_Auto_Exit();
	}

	private void Start()
	{
		txt_auto_exit.text = gm.lm.auto_exit;
		txt_loop.text = gm.lm.auto_dungeon;
		txt_loop_main.text = gm.lm.auto_dungeon;
    }

    public void Dialog_Use()
	{
		// Turning the bubble off then on re-runs its OnEnable, restarting whatever it does on
		// appearing.
		obj_chat_bubble.SetActive(false);
		obj_chat_bubble.SetActive(true);
		int i = Random.Range(0, data_dialog_use.Length);
		// Rerolls until the index differs from the last one, so after the first call
		// data_dialog_use needs at least two entries.
		while (i == use_chat_num)
		{
			i = Random.Range(0, data_dialog_use.Length);
		}
		use_chat_num = i;
		txt_line.text = data_dialog_use[use_chat_num];
	}

	/// <summary>
	/// Same no-repeat pick as Dialog_Use, but the chat bubble is left as it is.
	/// </summary>
	public void Dialog_Enter()
	{
		int i = Random.Range(0, data_dialog_enter.Length);
		while (i == enter_chat_num)
		{
			i = Random.Range(0, data_dialog_enter.Length);
		}
		enter_chat_num = i;
		txt_line.text = data_dialog_enter[enter_chat_num];
	}

	public void Dialog_Boobs()
	{
		// Blocks a second reaction until Cor_GetOut clears the flag about one second later.
		if (!isBoobsTouched)
		{
			int i = Random.Range(0, data_dialog_boobs.Length);
			while (i == boobs_chat_num)
			{
				i = Random.Range(0, data_dialog_boobs.Length);
			}
			boobs_chat_num = i;
			txt_line.text = data_dialog_boobs[boobs_chat_num];
			StartCoroutine(Cor_GetOut());

            // The running touch count is written to PlayerPrefs on every reaction, not only at
            // exit.
            boobs_touch++;
            PlayerPrefs.SetInt(boobs_touch_savename, boobs_touch);

			isBoobsTouched = true;
        }
    }

    public void Dialog(string info)
    {
        obj_chat_bubble.SetActive(false);
        obj_chat_bubble.SetActive(true);
        txt_line.text = info;
    }

	IEnumerator Cor_GetOut()
	{
		img_fighter.sprite = Resources.Load<Sprite>("Dialog/portrait_fighter_shy");
		yield return new WaitForSeconds(1f);
		// Closes and pops the escape delegate only while the window is still open, so a window the
		// player already closed does not cost another delegate.
		if (win_dungeon.activeSelf)
		{
			win_dungeon.SetActive(false);
			EscapeKeyHandler.instance.RemoveLastEscDel();
			GameManager.instance.mm.Pop_Message(gm.lm.kicked_out);
		}
		img_fighter.sprite = Resources.Load<Sprite>("Dialog/portrait_fighter");
		isBoobsTouched = false;
	}

	public void CheckDungeonAutoLoopIsOpen()
    {
		// vip_active[2] gates the loop feature; without it the button stays as it was.
		if(gm.cash_mgr.vip_active[2])
        {
			btn_dungeon_loop.SetActive(true);
        }
    }

	public void CheckDungeonAutoLoopIsOpenMain()
    {
		if (gm.cash_mgr.vip_active[2])
        {
			imgDungeonLoopMainCover.gameObject.SetActive(false);
        }
    }

	public void Switch_Dungeon_Loop()
    {
		int enable = 1;
		int disable = 0;
		// Without vip_active[2] the saved value and dungeon_loop stay unchanged and only localized
		// message 167 is shown.
		if (gm.cash_mgr.vip_active[2])
        {
			if (dungeon_loop == false)
			{
				Manager.Messaging($"{gm.lm.auto_dungeon} {gm.lm.enable}");
				PlayerPrefs.SetInt(dungeon_loop_savename, enable);
				Enable_Dungeon_Loop();
			}
			else if (dungeon_loop == true)
			{
				Manager.Messaging($"{gm.lm.auto_dungeon} {gm.lm.disable}");
				PlayerPrefs.SetInt(dungeon_loop_savename, disable);
				Disable_Dungeon_Loop();
			}
		}
        else
        {
			Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 167));
		}
	}

	/// <summary>
	/// Green (0.5, 0.7, 0) means on. The auto-exit button is shown only while looping is on.
	/// </summary>
	public void Enable_Dungeon_Loop()
	{
		img_loop.color = new Color(0.5f, 0.7f, 0f);
		img_loop_main.color = new Color(0.5f, 0.7f, 0f);
		dungeon_loop = true;
		btn_auto_exit.SetActive(true);
	}

	public void Disable_Dungeon_Loop()
	{
		img_loop.color = new Color(1f, 0f, 0f);
		img_loop_main.color = new Color(1f, 0f, 0f);
		dungeon_loop = false;
		btn_auto_exit.SetActive(false);
	}

	private void Load_Dungeon_Loop()
	{
		if (!PlayerPrefs.HasKey(dungeon_loop_savename))  // 저장 기록이 없을 경우 - 처음 실행한다고 생각하면 됨
		{
			PlayerPrefs.SetInt(dungeon_loop_savename, 0);  // 0으로 초기화하고 저장해줍니다.
		}
		int i = PlayerPrefs.GetInt(dungeon_loop_savename);

		// A stored value other than 0 or 1 matches neither case, so colors and buttons are left
		// untouched and dungeon_loop keeps its field default.
		switch (i)
		{
			case 0:
				Disable_Dungeon_Loop();
				break;
			case 1:
				Enable_Dungeon_Loop();
				break;
		}
	}

	public void Wait_And_GotoMain(UnityEngine.Events.UnityAction action = null)
	{
		// The cover goes up at once and stays up during the delay; hiding it is not done here.
		gm.img_dungeon_loop_cover.SetActive(true);
		if (action == null)
        {
			StartCoroutine(Cor_Goto_Main());
		}
        else
        {
			StartCoroutine(Cor_Goto_Main(action));
		}
	}

	IEnumerator Cor_Goto_Main(UnityEngine.Events.UnityAction action = null)
	{
		Manager.Messaging(gm.lm.end_dungeon);
		// Realtime wait ignores Time.timeScale, so the two seconds pass even when game time is
		// scaled or paused.
		yield return new WaitForSecondsRealtime(2f);
		// The optional action runs before GoToMain, after the two-second delay.
		if (action != null)
        {
			action();
        }
		gm.GoToMain();
	}

	public void Wait_And_Enter(UnityEngine.Events.UnityAction action)
	{
		gm.img_dungeon_loop_cover.SetActive(true);
		// action must not be null: Cor_Enter invokes it unconditionally after one real second.
		StartCoroutine(Cor_Enter(action));
	}

	IEnumerator Cor_Enter(UnityEngine.Events.UnityAction action)
	{
		Manager.Messaging(gm.lm.continue_dungeon);
		yield return new WaitForSecondsRealtime(1f);
		action();
	}

	public void Load_Auto_Exit()
    {
		if (!PlayerPrefs.HasKey(auto_exit_savename))  // 저장 기록이 없을 경우 - 처음 실행한다고 생각하면 됨
		{
			PlayerPrefs.SetInt(auto_exit_savename, 0);  // 0으로 초기화하고 저장해줍니다.
		}
		int i = PlayerPrefs.GetInt(auto_exit_savename);

		switch (i)
		{
			case 0:
				Disable_Auto_Exit();
				break;
			case 1:
				Enable_Auto_Exit();
				break;
		}
	}

	public void Enable_Auto_Exit()
	{
		img_auto_exit.color = new Color(0.5f, 0.7f, 0f);
		auto_exit = true;
	}

	public void Disable_Auto_Exit()
	{
		img_auto_exit.color = new Color(1f, 0f, 0f);
		auto_exit = false;
	}

	/// <summary>
	/// Unlike the loop toggle, auto exit has no VIP check here.
	/// </summary>
	public void Switch_Auto_Exit()
	{
		int enable = 1;
		int disable = 0;
		if (auto_exit == false)
		{
			Manager.Messaging($"{gm.lm.auto_exit} {gm.lm.enable}");
			PlayerPrefs.SetInt(auto_exit_savename, enable);
			Enable_Auto_Exit();
		}
		else if (auto_exit == true)
		{
			Manager.Messaging($"{gm.lm.auto_exit} {gm.lm.disable}");
			PlayerPrefs.SetInt(auto_exit_savename, disable);
			Disable_Auto_Exit();
		}
	}

	public void OpenExitWindow()
	{
		// Opens only when the dungeon is not over and the window is closed, so each opening pushes
		// exactly one escape delegate.
		if (!gm.dungeon_over && !gm.win_dungeon_giveup.activeSelf)
		{
			var escDel = new OnEsc();
			// The pushed delegate hides the window when Escape is pressed.
			escDel.AddListener(delegate { gm.win_dungeon_giveup.SetActive(false); });
			EscapeKeyHandler.instance.AddEscDelgate(escDel);
			gm.win_dungeon_giveup.SetActive(true);
		}
	}

	public void CloseExitWindow()
	{
		// Pops a delegate only when the window is open, keeping the escape stack balanced with
		// OpenExitWindow.
		if (gm.win_dungeon_giveup.activeSelf)
		{
			gm.win_dungeon_giveup.SetActive(false);
			EscapeKeyHandler.instance.RemoveLastEscDel();
		}
	}

	public void RefreshOpenedDungeonMark()
	{
		// imgOpenDungeonMark needs at least six entries; index 0 to 5 follow the order of these
		// six calls.
		CheckOpendDungeon(gm.rift_mgr.rift_ticket, 0);
		CheckOpendDungeon(gm.rp_dun_mgr.rp_ticket, 1);
		CheckOpendDungeon(gm.jd.jd_ticket, 2);
		CheckOpendDungeon(gm.bhm.ticket, 3);
		CheckOpendDungeon(gm.pet_dun.pet_ticket, 4);
		CheckOpendDungeon(gm.towerDungeonMgr.towerDungeonTicketCount, 5);
	}
	private void CheckOpendDungeon(int ticket, int num)
    {
		// Any ticket above 0 shows the mark; 0 or a negative count hides it.
		if(ticket > 0)
        {
			imgOpenDungeonMark[num].gameObject.SetActive(true);
			return;
        }
		imgOpenDungeonMark[num].gameObject.SetActive(false);
    }
}
