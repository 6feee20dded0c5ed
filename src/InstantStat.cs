/*
 * One buff icon slot: its buff type, icon Image and remaining-time Text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InstantStat : MonoBehaviour
{
    public EInstantStatType type;
    public Image img_icon;
    public Text txt_left_time;

    internal Vector3 localPosition;
}
