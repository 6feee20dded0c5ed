/*
 * Shows active buffs as a row of icons with their remaining time. Setting must run first: it sizes
 * actived_stat to one entry per EInstantStatType value and binds each instant_stat slot to the
 * matching child of obj_ui. Add and Refresh_InstantStat_Icon place a buff in the first hidden
 * slot, update its time text, or hide the slot when the time reaches zero. actived_stat maps each
 * buff type to its slot. Refresh_Ui then packs the visible icons from left to right.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class InstantStatManager : MonoBehaviour
{
    public InstantStat[] instant_stat;
    public InstantStat[] actived_stat;
    public Sprite[] sprite_buff_icon;
    public GameObject obj_ui;

    bool already_active;

    public void Setting()
    {
        // Indexed by (int)type, so every enum value, including none, gets an entry. A null entry
        // means that type has no slot.
        actived_stat = new InstantStat[Enum.GetNames(typeof(EInstantStatType)).Length];
        
        for (int i = 0; i < instant_stat.Length; i++)
        {
            // Slot i uses child i of obj_ui and that child's first child for its text, so obj_ui
            // needs at least as many children as instant_stat.
            instant_stat[i].img_icon = obj_ui.transform.GetChild(i).GetComponent<Image>();
            instant_stat[i].txt_left_time = obj_ui.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>();
        }
    }

    /// <summary>
    /// Updates the existing slot for the type, or frees it when left_time is 0 or less. Otherwise
    /// the buff takes the first hidden slot, and this happens even if left_time is 0 or less. If
    /// every slot is visible, the buff is not shown.
    /// </summary>
    public void Add(EInstantStatType type, float left_time)
    {
        if (actived_stat[(int)type] != null)
        {
            if (left_time > 0)
            {
                var inst = actived_stat[(int)type];
                // Above 60 seconds, whole minutes are shown after adding 30 seconds. 90 s gives
                // (90+30)/60 = 2, shown as "2M". 61 s gives 91/60 ≈ 1.52, which N0 rounds to "2M".
                if (left_time > 60)
                {
                    // 시간이 지남에 따라 줄어드는 버프
                    inst.txt_left_time.text = string.Format("{0:N0}M", (left_time + 30) / 60);
                }
                else
                {
                    // 시간이 지남에 따라 줄어드는 버프
                    inst.txt_left_time.text = string.Format("{0:N0}", left_time);
                }
            }
            else
            {
                // Clearing the type and hiding the icon returns the slot to the pool, since new
                // buffs look for free slots by activeSelf.
                var inst = actived_stat[(int)type];
                inst.type = EInstantStatType.none;
                inst.img_icon.gameObject.SetActive(false);

                actived_stat[(int)type] = null;
                Refresh_Ui();
            }

            return;
        }

        for (int i = 0; i < instant_stat.Length; i++)
        {
            // A hidden icon marks a free slot, and free slots are taken in array order.
            if (instant_stat[i].img_icon.gameObject.activeSelf == false)
            {
                var inst = instant_stat[i];
                
                inst.type = type;
                inst.img_icon.sprite = sprite_buff_icon[(int)type];
                if (left_time > 60)
                {
                    // 시간이 지남에 따라 줄어드는 버프
                    inst.txt_left_time.text = string.Format("{0:N0}M", (left_time + 30) / 60);
                }
                else
                {
                    // 시간이 지남에 따라 줄어드는 버프
                    inst.txt_left_time.text = string.Format("{0:N0}", left_time);
                }
                actived_stat[(int)type] = inst;
                inst.img_icon.gameObject.SetActive(true);

                Refresh_Ui();

                break;
            }
        }
    }
    /// <summary>
    /// Works like Add, except the time text is only written when is_limited is true, so unlimited
    /// buffs show no time. At 1 second or less, one decimal is shown, so 0.46 becomes "0.5". A
    /// left_time of 0 or less still removes the icon, so unlimited buffs must pass a positive time
    /// to stay visible. New icons are only created when left_time is above 0.
    /// </summary>
    public void Refresh_InstantStat_Icon(EInstantStatType type, bool is_limited, float left_time)
    {
        if (actived_stat[(int)type] != null)
        {
            if (left_time > 0)
            {
                var inst = actived_stat[(int)type];
                
                if (is_limited)
                {
                    // Between 1 and 60 seconds, whole seconds are shown, and N0 rounds, so 1.4
                    // shows as "1".
                    if (left_time > 60)
                    {
                        // 시간이 지남에 따라 줄어드는 버프
                        inst.txt_left_time.text = string.Format("{0:N0}M", (left_time + 30) / 60);
                    }
                    else if(left_time > 1)
                    {
                        inst.txt_left_time.text = string.Format("{0:N0}", left_time);
                    }
                    else
                    {
                        inst.txt_left_time.text = string.Format("{0:N1}", left_time);
                    }
                }
            }
            else
            {
                var inst = actived_stat[(int)type];
                inst.type = EInstantStatType.none;
                inst.img_icon.gameObject.SetActive(false);

                actived_stat[(int)type] = null;
                Refresh_Ui();
            }
                
            return;
        }
        
        if (left_time > 0)
        {
            for (int i = 0; i < instant_stat.Length; i++)
            {
                if (instant_stat[i].img_icon.gameObject.activeSelf == false)
                {
                    var inst = instant_stat[i];
                    inst.type = type;
                    inst.img_icon.sprite = sprite_buff_icon[(int)type];
                    if (is_limited)
                    {
                        if (left_time > 0)
                        {
                            if (left_time > 60)
                            {
                                // 시간이 지남에 따라 줄어드는 버프
                                inst.txt_left_time.text = string.Format("{0:N0}M", (left_time + 30) / 60);
                            }
                            else if (left_time > 1)
                            {
                                inst.txt_left_time.text = string.Format("{0:N0}", left_time);
                            }
                            else
                            {
                                inst.txt_left_time.text = string.Format("{0:N1}", left_time);
                            }
                        }                        
                    }
                    else
                    {
                        // Unlimited buffs get an empty time label.
                        inst.txt_left_time.text = null;
                    }

                    actived_stat[(int)type] = inst;
                    inst.img_icon.gameObject.SetActive(true);
                    Refresh_Ui();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// First moves every slot to x = -285, keeping its y. Then each visible icon is shifted 35 to
    /// the right for every visible icon before it. Visible icons therefore sit at -285, -250, -215
    /// and so on in array order, with no gaps.
    /// </summary>
    public void Refresh_Ui()
    {
        for (int i = 0; i < instant_stat.Length; i++)
        {
            RectTransform img_s = instant_stat[i].img_icon.GetComponent<RectTransform>();
            instant_stat[i].img_icon.gameObject.
                GetComponent<RectTransform>().localPosition = new Vector3(-285, img_s.localPosition.y);
        }

        int active_count = 0;
        for (int i = 0; i < instant_stat.Length; i++) // 활성화된 모든 버프
        {
            InstantStat t;
            t = instant_stat[i];
            if (t.img_icon.gameObject.activeSelf)
            {
                RectTransform img_s = instant_stat[i].img_icon.GetComponent<RectTransform>();
                instant_stat[i].img_icon.
                    GetComponent<RectTransform>().localPosition = new Vector3(img_s.localPosition.x + active_count * 35, img_s.localPosition.y);
                active_count++;
            }
        }
    }
}
