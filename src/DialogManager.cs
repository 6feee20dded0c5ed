/*
 * Plays a scripted dialogue, a list of Dialog_Character lines, in the dialog panel. Start_Event or
 * Start_Event_V2 resets the line index, shows the panel and calls Do_Event, which sets the speaker
 * name, portrait and typed text for that line. Next_Line either finishes the typing or moves to
 * the next line. Once the index passes the end, the panel closes, the most recent Escape handler
 * is removed and the stored callback runs if one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour
{
	public Menu menu;
	/// <summary>
	/// Kept so Next_Line can call Do_Event again with the same list.
	/// </summary>
	private List<Dialog_Character> now_event;
	public Dialog_Event opening_event;
	public Dialog_Event raid_event;
	public Dialog_Event rebirth_tutorial;
	public Texting texting;
	public GameObject obj_dialog;
	public Image img_left;
	public Image img_right;
	public Text txt_name;
	public Text txt_line;
	/// <summary>
	/// Index into now_event; both start methods reset it to 0 and Next_Line advances it.
	/// </summary>
	private int line;
	private string current_name;
	private string current_code;
	/// <summary>
	/// Full text of the shown line; Next_Line compares it with the typed text to tell whether
	/// typing has finished.
	/// </summary>
	private string current_line;
	public string player_name;
	/// <summary>
	/// Invoked once the index passes the last line; Start_Event_V2 sets it to null.
	/// </summary>
	private Action current_callback;
	private Vector3 scale_default = new Vector3(1f, 1f, 1f);
	/// <summary>
	/// Enlarged portrait scale, applied only when the speaker is the crusader.
	/// </summary>
	private Vector3 scale_crusader = new Vector3(1.6f, 1.6f, 1f);

	/// <summary>
	/// Shows element `line` of current_event, or closes the dialog when the index reaches Count, so
	/// an empty list closes it at once.
	/// </summary>
	public void Do_Event(List<Dialog_Character> current_event)
	{
		this.now_event = current_event;
		if (this.line < current_event.Count)
		{
			// Sets the displayed name and the enum name used in the portrait path; an actor with
			// no case here keeps the previous line's name and code.
			switch (current_event[this.line].actor)
			{
			case Dialog_Character.Actor.player:
				this.current_name = PlayerPrefs.GetString("player_name");
				this.current_code = Dialog_Character.Actor.player.ToString();
				break;
			case Dialog_Character.Actor.sword:
				this.current_name = GameManager.instance.lm.npc_ego_sword;
				this.current_code = Dialog_Character.Actor.sword.ToString();
				break;
			case Dialog_Character.Actor.system:
				this.current_name = GameManager.instance.lm.npc_system;
				this.current_code = Dialog_Character.Actor.system.ToString();
				break;
			case Dialog_Character.Actor.bounty_worker:
				this.current_name = GameManager.instance.lm.npc_fiona;
				this.current_code = Dialog_Character.Actor.bounty_worker.ToString();
				break;
			case Dialog_Character.Actor.novice:
				// Melee helper names are read at indices 1 to 6 and range helper names at 1 to 5.
				this.current_name = GameManager.instance.melee_helper_mgr.data_helper_name[1];
				this.current_code = Dialog_Character.Actor.novice.ToString();
				break;
			case Dialog_Character.Actor.knight:
				this.current_name = GameManager.instance.melee_helper_mgr.data_helper_name[2];
				this.current_code = Dialog_Character.Actor.knight.ToString();
				break;
			case Dialog_Character.Actor.thief:
				this.current_name = GameManager.instance.melee_helper_mgr.data_helper_name[3];
				this.current_code = Dialog_Character.Actor.thief.ToString();
				break;
			case Dialog_Character.Actor.smith:
				this.current_name = GameManager.instance.melee_helper_mgr.data_helper_name[4];
				this.current_code = Dialog_Character.Actor.smith.ToString();
				break;
			case Dialog_Character.Actor.samurai:
				this.current_name = GameManager.instance.melee_helper_mgr.data_helper_name[5];
				this.current_code = Dialog_Character.Actor.samurai.ToString();
				break;
			case Dialog_Character.Actor.crusader:
				this.current_name = GameManager.instance.melee_helper_mgr.data_helper_name[6];
				this.current_code = Dialog_Character.Actor.crusader.ToString();
				break;
			case Dialog_Character.Actor.cleric:
				this.current_name = GameManager.instance.range_helper_mgr.data_helper_name[1];
				this.current_code = Dialog_Character.Actor.cleric.ToString();
				break;
			case Dialog_Character.Actor.witch:
				this.current_name = GameManager.instance.range_helper_mgr.data_helper_name[2];
				this.current_code = Dialog_Character.Actor.witch.ToString();
				break;
			case Dialog_Character.Actor.hunter:
				this.current_name = GameManager.instance.range_helper_mgr.data_helper_name[3];
				this.current_code = Dialog_Character.Actor.hunter.ToString();
				break;
			case Dialog_Character.Actor.alchemist:
				this.current_name = GameManager.instance.range_helper_mgr.data_helper_name[4];
				this.current_code = Dialog_Character.Actor.alchemist.ToString();
				break;
			case Dialog_Character.Actor.musketeer:
				this.current_name = GameManager.instance.range_helper_mgr.data_helper_name[5];
				this.current_code = Dialog_Character.Actor.musketeer.ToString();
				break;
			case Dialog_Character.Actor.katana:
				this.current_name = GameManager.instance.lm.npc_ego_katana;
				this.current_code = Dialog_Character.Actor.katana.ToString();
				break;
			case Dialog_Character.Actor.lara:
				this.current_name = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSword, 46);
				this.current_code = Dialog_Character.Actor.lara.ToString();
				break;
			}
			this.txt_name.text = this.current_name;
			// Player lines show the left portrait, system lines show none, and every other actor
			// uses the right one.
			if (current_event[this.line].is_player)
			{
				this.img_left.gameObject.SetActive(true);
				this.img_right.gameObject.SetActive(false);
				// For example, the player actor loads Dialog/portrait_player from Resources; if no
				// such sprite exists, the cast yields null.
				this.img_left.sprite = (Resources.Load("Dialog/portrait_" + this.current_code, typeof(Sprite)) as Sprite);
			}
			else if (current_event[this.line].actor == Dialog_Character.Actor.system)
			{
				this.img_left.gameObject.SetActive(false);
				this.img_right.gameObject.SetActive(false);
			}
			else
			{
				this.img_left.gameObject.SetActive(false);
				this.img_right.gameObject.SetActive(true);
				this.img_right.sprite = (Resources.Load("Dialog/portrait_" + this.current_code, typeof(Sprite)) as Sprite);
				Dialog_Character.Actor actor = current_event[this.line].actor;
				if (actor != Dialog_Character.Actor.crusader)
				{
					// Resets the scale on the shared right image, since a previous crusader line
					// would otherwise leave it enlarged.
					this.img_right.rectTransform.localScale = this.scale_default;
				}
				else
				{
					// The image is deactivated and reactivated before the crusader scale is
					// applied.
					this.img_right.gameObject.SetActive(false);
					this.img_right.gameObject.SetActive(true);
					this.img_right.rectTransform.localScale = this.scale_crusader;
				}
			}
			this.current_line = current_event[this.line].line;
			this.texting.Do_Texting(current_event[this.line].line);
		}
		else
		{
			this.obj_dialog.SetActive(false);
			EscapeKeyHandler.instance.RemoveLastEscDel();
			if (this.current_callback != null)
			{
				this.current_callback();
			}
		}
	}

	/// <summary>
	/// A call while the line is still typing completes it at once; a call after it is complete
	/// advances to the next line.
	/// </summary>
	public void Next_Line()
	{
		if (this.texting.currentText == this.current_line)
		{
			this.line++;
			this.Do_Event(this.now_event);
		}
		else
		{
			this.texting.Stop_Texting();
			this.txt_line.text = this.current_line;
			// Syncing currentText makes the next call take the advance branch.
			this.texting.currentText = this.current_line;
		}
	}

	public void Start_Event(List<Dialog_Character> select_event, Action callback)
	{
		this.line = 0;
		// An Escape handler is pushed only when the panel was hidden, so restarting while it is
		// open does not stack handlers.
		if (!this.obj_dialog.activeSelf)
		{
			OnEsc onEsc = new OnEsc();
			onEsc.AddListener(delegate
			{
				this.obj_dialog.SetActive(false);
			});
			EscapeKeyHandler.instance.AddEscDelgate(onEsc);
		}
		this.obj_dialog.SetActive(true);
		this.current_callback = callback;
		this.Do_Event(select_event);
		// The callback is stored before Do_Event runs, so a null callback clears any earlier one.
		if (callback != null)
		{
			this.current_callback = callback;
		}
	}

	/// <summary>
	/// Works like Start_Event without a callback; clearing current_callback first stops an earlier
	/// event's callback from running when this one ends.
	/// </summary>
	public void Start_Event_V2(List<Dialog_Character> select_event)
	{
		this.current_callback = null;
		this.line = 0;
		if (!this.obj_dialog.activeSelf)
		{
			OnEsc onEsc = new OnEsc();
			onEsc.AddListener(delegate
			{
				this.obj_dialog.SetActive(false);
			});
			EscapeKeyHandler.instance.AddEscDelgate(onEsc);
		}
		this.obj_dialog.SetActive(true);
		this.Do_Event(select_event);
	}
}
