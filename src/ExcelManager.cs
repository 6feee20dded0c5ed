/*
 * Exposes two public flags and has no behaviour.
 */
using UnityEngine;

public class ExcelManager : MonoBehaviour
{
    public bool load_data;
    public bool load_language;
}
