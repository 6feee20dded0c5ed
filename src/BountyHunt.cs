/*
 * Holds one bounty entry's index, saved monster HP and its key, and its UI elements.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class BountyHunt : MonoBehaviour
{
    public int lv;
    public string mob_hp_savename;
    public BigInteger mob_hp;
    public Text txt_name;
    public Text txt_info;
    public GameObject obj_locker;
    public GameObject obj_clear_mark;

    void Awake()
    {
    }
}
