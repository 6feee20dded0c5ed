/*
 * Builds and opens the odds list for a draw type. For each grade in EpicSwordGachaManager's chance
 * table it writes the grade's percent, then lists each sword of that grade with its share of that
 * percent from the sheet weights. typeNum is cast to EGachaType; any other value leaves the text
 * empty but still opens the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class EpicSwordGachaPercentSheet : MonoBehaviour
{
    public static EpicSwordGachaPercentSheet instance;

    public GameObject winPercentSheet;
    public Text txtPercentSheet;

    private void Awake()
    {
        instance = this;
    }

    public void OpenGachaPercentSheet(int typeNum)
    {
        // Cleared first because every line below is appended.
        txtPercentSheet.text = null;

        switch ((EGachaType)typeNum)
        {
            case EGachaType.normal:
                for (int i = 0; i < EpicSwordGachaManager.instance.dataNormalGachaGradeChance.Length; i++)
                {
                    var POScale = EpicSwordGachaManager.instance.dataNormalGachaGradeChance[i];
                    txtPercentSheet.text += string.Format("\n--------------- {0}: {1}% ---------------\n", (EpicSwordRankType)i, POScale);

                    var info = EpicSwordManager.instance.GetSwordInfoFromSheetData((EpicSwordRankType)i);
                    var totalChance = 0;
                    for (int j = 0; j < info.Count; j++)
                    {
                        totalChance += int.Parse(info[j].sword_chance);
                    }
                    // POScale is a float, so this is float division: a 5% grade with weights 3 and
                    // 5 gives 0.625 per weight, listed as 1.88% and 3.13%.
                    float percent = POScale / totalChance;

                    for (int j = 0; j < info.Count; j++)
                    {
                        // Each sword's share is its weight times the per-weight percent, shown
                        // with two decimals.
                        var POScale2 = int.Parse(info[j].sword_chance) * percent;
                        txtPercentSheet.text += string.Format("{0} {1:N2}%\n", info[j].sword_name, POScale2);
                    }
                }
                break;

            case EGachaType.bonus:
                // The bonus table walks the same way the draw code does, and casts that index to a
                // rank.
                for (int i = 0; i < EpicSwordGachaManager.instance.dataBonusGachaGradeChance.Length; i++)
                {
                    var POScale = EpicSwordGachaManager.instance.dataBonusGachaGradeChance[i];
                    txtPercentSheet.text += string.Format("\n--------------- {0}: {1}% ---------------\n", (EpicSwordRankType)i, POScale);

                    var info = EpicSwordManager.instance.GetSwordInfoFromSheetData((EpicSwordRankType)i);
                    var totalChance = 0;
                    for (int j = 0; j < info.Count; j++)
                    {
                        totalChance += int.Parse(info[j].sword_chance);
                    }
                    float percent = POScale / totalChance;

                    for (int j = 0; j < info.Count; j++)
                    {
                        var POScale2 = int.Parse(info[j].sword_chance) * percent;
                        txtPercentSheet.text += string.Format("{0} {1:N2}%\n", info[j].sword_name, POScale2);
                    }
                }
                break;
        }

        winPercentSheet.SetActive(true);
        txtPercentSheet.transform.localPosition = new Vector3(0, -1000);
    }
}
