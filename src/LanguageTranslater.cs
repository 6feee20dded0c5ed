/*
 * Sets this object's Text at Start to a localized line wrapped in head and tail, taking row num
 * from the table picked by eLanguageDataTpye.
 */
using UnityEngine;

public class LanguageTranslater : MonoBehaviour
{
    public ELanguageDataTpye eLanguageDataTpye;
    public int num;
    public string head;
    public string tail;

    // Use this for initialization
    void Start()
    {
        // An enum value with no case here leaves the Text as authored.
        switch (eLanguageDataTpye)
        {
            case ELanguageDataTpye.global:
                GetComponent<UnityEngine.UI.Text>().text = head + GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_global_info, num) + tail;
                break;
            case ELanguageDataTpye.epicSword:
                GetComponent<UnityEngine.UI.Text>().text = head + GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSword, num) + tail;
                break;
        }
    }
}
