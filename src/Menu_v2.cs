using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The texts of one menu entry, set in the Inspector.
/// </summary>
public class Menu_v2 : MonoBehaviour
{
    public Text[] obj;
}
