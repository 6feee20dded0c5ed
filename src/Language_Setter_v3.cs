/*
 * Sets this object's Text at Start to a LanguageManager field chosen by name, optionally wrapped
 * in head_string and tail_string.
 */
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;

public class Language_Setter_v3 : MonoBehaviour
{
    public string str;
    public string head_string;
    public string tail_string;

    private LanguageManager lm;

    // Use this for initialization
    private void Start()
    {
        lm = GameManager.instance.lm;

        // str must exactly match a public field name on LanguageManager; otherwise GetField
        // returns null and GetValue throws.
        GetComponent<Text>().text = (string)lm.GetType().GetField(str).GetValue(lm);

        if (head_string !=  null)
        {
            GetComponent<Text>().text = head_string + GetComponent<Text>().text;
        }

        if(tail_string != null)
        {
            GetComponent<Text>().text = GetComponent<Text>().text + tail_string;
        }
    }
}
