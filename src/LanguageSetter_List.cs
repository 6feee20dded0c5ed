/*
 * Sets this object's Text at Start from row content_num of a table found by reflection: var_name
 * must name a public List field on GameManager.instance.ep.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageSetter_List : MonoBehaviour
{
    private List<Language_Data> language_list;
    public string var_name;
    public int content_num;

    // Use this for initialization
    private void Start()
    {
        language_list = (List<Language_Data>)GameManager.instance.ep.GetType().GetField(var_name).GetValue(GameManager.instance.ep);

        GetComponent<UnityEngine.UI.Text>().text = GameManager.instance.LanguageChanger_v2(language_list, content_num);
    }
}
