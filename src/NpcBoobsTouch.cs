/*
 * Drives an NPC's speech bubble: each Dialog_ method picks a random line from its own array,
 * avoiding the previous pick, and shows it in txt_line. Dialog_Boobs also adds one to a count
 * stored in PlayerPrefs and starts Cor_GetOut. That coroutine shows the shy portrait, waits one
 * second, closes the window if it is open with a message, and restores the normal portrait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NpcBoobsTouch : MonoBehaviour
{
  [Header("상호작용")]
  public GameObject window; // 유저 플레이가 일어나는 창
  public GameObject obj_chat_bubble; // 말풍선
  public Text txt_line; // 말 내용   

  public Image img_npc;

  [Header("대사")]
  public string[] data_dialog_use; // USE 대사
  public string[] data_dialog_enter; // 입장 대사
  public string[] data_dialog_boobs; // 가슴만지기 대사
  public string[] data_dialog_tip; // 팁 대사

  int use_chat_num;
  int enter_chat_num;
  int boobs_chat_num;
  int tip_chat_num;

  int boobs_touch; // 가슴만진 횟수
  public string boobs_touch_savename;

  [Header("링커")]
  public string window_name;
  public string shy_portrait_path;
  public string normal_portrait_path;

  private void Awake()
  {
    // -1 means nothing shown yet, so the first pick from any array is never rejected as a repeat.
    use_chat_num = -1;
    enter_chat_num = -1;
    boobs_chat_num = -1;
    tip_chat_num = -1;
  }

  public void Dialog_Use()
  {

    // Off then on makes components on the bubble get OnDisable and OnEnable again, even if it was
    // already showing.
    obj_chat_bubble.SetActive(false);
    obj_chat_bubble.SetActive(true);

    int random_chat_num = Random.Range(0, data_dialog_use.Length);
    // Rerolls until the index differs from the last one. The length check stops an endless loop on
    // a one-line array. An empty array gives index 0 and throws.
    while(random_chat_num == use_chat_num && data_dialog_use.Length > 1)
    {
      random_chat_num = Random.Range(0, data_dialog_use.Length);
    }

    use_chat_num = random_chat_num;
    txt_line.text = data_dialog_use[use_chat_num];
  }
  public void Dialog_Enter()
  {

    obj_chat_bubble.SetActive(false);
    obj_chat_bubble.SetActive(true);

    int random_chat_num = Random.Range(0, data_dialog_enter.Length);
    while (random_chat_num == enter_chat_num && data_dialog_enter.Length > 1)
    {
      random_chat_num = Random.Range(0, data_dialog_enter.Length);
    }

    enter_chat_num = random_chat_num;
    txt_line.text = data_dialog_enter[enter_chat_num];
  }
  public void Dialog_Tip()
  {

    obj_chat_bubble.SetActive(false);
    obj_chat_bubble.SetActive(true);


    int random_chat_num = Random.Range(0, data_dialog_tip.Length);
    while (random_chat_num == tip_chat_num && data_dialog_tip.Length > 1)
    {
      random_chat_num = Random.Range(0, data_dialog_tip.Length);
    }

    tip_chat_num = random_chat_num;
    txt_line.text = data_dialog_tip[tip_chat_num];
  }
  public void Dialog_Boobs()
  {
    // The flag blocks repeats while Cor_GetOut runs; the coroutine clears it at its end.
    if (!isBoobsTouched)
    {
      int random_chat_num = Random.Range(0, data_dialog_boobs.Length);
      while (random_chat_num == boobs_chat_num && data_dialog_boobs.Length > 1)
      {
        random_chat_num = Random.Range(0, data_dialog_boobs.Length);
      }

      boobs_chat_num = random_chat_num;
      txt_line.text = data_dialog_boobs[boobs_chat_num];
      StartCoroutine(Cor_GetOut());
      // A missing key reads as 0, so the first touch saves 1.
      boobs_touch = PlayerPrefs.GetInt(boobs_touch_savename);
      boobs_touch += 1;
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
    img_npc.sprite = Resources.Load<Sprite>("Dialog/" + shy_portrait_path);

    // Real-time wait, so it still ends when Time.timeScale is 0.
    yield return new WaitForSecondsRealtime(1f);

    // If the window was already closed, only the portrait is restored.
    if (window.activeSelf)
    {
      window.SetActive(false);
      EscapeKeyHandler.instance.RemoveLastEscDel();
      GameManager.instance.mm.Pop_Message(GameManager.instance.lm.kicked_out);
    }
    img_npc.sprite = Resources.Load<Sprite>("Dialog/" + normal_portrait_path);
    isBoobsTouched = false;
  }
  public bool isBoobsTouched;
}
