/*
 * Sets this object's Text once in Awake from row num of the table chosen by type, through
 * GameManager's Language method and its output field.
 */
using UnityEngine;
using ExcelToObject;
using UnityEngine.UI;

public class Language_Setter : MonoBehaviour
{
    public int num;
    private GameManager gm;
    private Text txt;
    public language_type type;

    void Awake()
    {
        gm = GameManager.instance;
        txt = GetComponent<Text>();

        // The text is read from gm.output after the call, not from a return value; a type with no
        // case below copies whatever gm.output already held.
        if (type != language_type.none)
        {
            switch (type)
            {
                case language_type.main:
                    gm.Language(gm.ep.language_data_main, num);
                    break;
                case language_type.job:
                    gm.Language(gm.ep.language_data_job, num);
                    break;
                case language_type.helper:
                    gm.Language(gm.ep.ld_helper, num);
                    break;
                case language_type.option:
                    gm.Language(gm.ep.ld_option_name, num);
                    break;
            }
            txt.text = gm.output;
        }
    }    


}
