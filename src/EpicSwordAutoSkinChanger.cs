/*
 * Keeps a saved on/off preference in a toggle and, when it is on, equips the skin of the selected
 * epic sword. Awake publishes the static instance and has Load_Int_v3 prepare the key with 1
 * passed as default. It then sets the toggle from the stored value: 0 is off, any other value is
 * on. Assigning autoSkinChange ignores the value given: it saves whatever the toggle shows and
 * messages the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class EpicSwordAutoSkinChanger : MonoBehaviour
{
    public static EpicSwordAutoSkinChanger instance;

    public Toggle tglAutoSkinChange;

    public readonly string EPIC_SWORD_AUTO_SKIN_CHANGE_SAVENAME = "epic_sword_auto_skin_change";

    private void Awake()
    {
        instance = this;
        GameManager.instance.Load_Int_v3(EPIC_SWORD_AUTO_SKIN_CHANGE_SAVENAME, 1);

        if (PlayerPrefs.GetInt(EPIC_SWORD_AUTO_SKIN_CHANGE_SAVENAME) == 0)
        {
            tglAutoSkinChange.isOn = false;
        }
        else
        {
            tglAutoSkinChange.isOn = true;
        }
    }

    public bool autoSkinChange
    {
        get { return tglAutoSkinChange.isOn; }
        // The assigned value is discarded; the toggle's current state decides what is saved.
        set { SwitchAutoSkinChangeState(); }
    }

    private void SwitchAutoSkinChangeState()
    {
        int enable = 1;
        int disable = 0;
        // Saves 0 or 1 to match the toggle and shows localized message 45 for off or 44 for on.
        if (autoSkinChange == false)
        {
            PlayerPrefs.SetInt(EPIC_SWORD_AUTO_SKIN_CHANGE_SAVENAME, disable);
            Manager.Messaging(GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSword, 45));
        }
        else if (autoSkinChange == true)
        {
            PlayerPrefs.SetInt(EPIC_SWORD_AUTO_SKIN_CHANGE_SAVENAME, enable);
            Manager.Messaging(GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSword, 44));
        }
    }

    public void CheckAutoSkinChange()
    {
        if(autoSkinChange)
        {
            SwordSkinManager skm = GameManager.instance.skm;
            // sword_num is parsed as an int index into skm.epicSkin; a non-numeric value makes
            // int.Parse throw.
            skm.EquipSkinV2(skm.epicSkin[int.Parse(EpicSwordManager.instance.GetEpicSwordInfo(EpicSwordManager.instance.CurSelectingSwordId).sword_num)]);
        }
    }
}
