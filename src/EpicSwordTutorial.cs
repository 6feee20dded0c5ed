/*
 * Unlocks the epic-sword menu. A saved tutorial key shows the menu at once. Otherwise, when the
 * highest level reaches 750, it runs the intro dialog once, gives the sealed-sword item, saves the
 * key and a cloud save, and shows the menu. OpenTutorials reuses the gacha percent-sheet window to
 * show the localized help text at the given index.
 */
using UnityEngine;


public class EpicSwordTutorial : MonoBehaviour
{
    public static EpicSwordTutorial instance;
    public GameObject objMenu;
    public GameObject objLocker;
    public readonly string SYSTEM_TUTORIAL_SAVENAME = "tutorial_epic_sword_system";
    public readonly int SYSTEM_UNLOCK_REQUIRE_LV = 750;
    #region 유니티 함수
    private GameManager gm { get { return GameManager.instance; } }
    private void Awake()
    {
        instance = this;
    }
    #endregion

    #region 퍼블릭 함수
    public void CheckEpicSwordUnlockState()
    {
        // The key only marks that the unlock has happened; its value is never read.
        if (PlayerPrefs.HasKey(SYSTEM_TUTORIAL_SAVENAME))
        {
            objMenu.SetActive(true);
            objLocker.SetActive(false);
        }
        else if (gm.sm.highest_lv >= SYSTEM_UNLOCK_REQUIRE_LV)
        {
            Manager.StartDialog("Epicsword", false);
            Manager.Get_Item(Resourse_Type.sealedEpicSword, 0, 5);
            // Saved before the cloud upload so the upload includes it, and so the dialog and item
            // grant do not run again.
            PlayerPrefs.SetInt(SYSTEM_TUTORIAL_SAVENAME, 1);
            Manager.SaveCloudData();
            objMenu.SetActive(true);
            objLocker.SetActive(false);
        }
    }

    public void OpenTutorials(int index)
    {
        EpicSwordGachaPercentSheet.instance.winPercentSheet.SetActive(true);
        EpicSwordGachaPercentSheet.instance.txtPercentSheet.text = gm.LanguageChanger_v2(gm.ep.ld_epicSword, index);
        EpicSwordGachaPercentSheet.instance.txtPercentSheet.transform.localPosition = new Vector3(0, -1000f);
    } 
    #endregion

}
