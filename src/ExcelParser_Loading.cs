/*
 * Reads loading-screen tips and a warning from two sheets of loading_tip.xlsx and writes the text
 * for the saved language into the loading scene manager. Awake reads the language from
 * PlayerPrefs, storing 0 on first run, and loads both sheets. It then fills tip[i] from each tip
 * row by reference and shows row 0 of the warning sheet in txt_warning. Path choice and the column
 * switch follow the same rules as ExcelParser_Cartoon.
 */
using ExcelToObject;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ExcelParser_loading : MonoBehaviour
{
    public List<Language_Data> ld_loading_tip = new List<Language_Data>();
    public List<Language_Data> ld_loading_warning = new List<Language_Data>();

    public LoadingSceneManager loading_mgr;

    private string str_warning;

    /// <summary>
    /// Read once in Awake; nothing in this class changes it afterwards.
    /// </summary>
    private int current_language;
    string output;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("current_language"))
        {
            PlayerPrefs.SetInt("current_language", 0);
        }

        current_language = PlayerPrefs.GetInt("current_language");

        string filepath = pathForDocumentsFile_Language("loading_tip.xlsx");
        LoadFromExcel_language(filepath);

        // The loop is bounded by the tip row count, so loading_mgr.tip needs at least that many
        // slots or the array write throws.
        for (int i = 0; i < ld_loading_tip.Count; i++)
        {
            // tip[i] is passed by ref, so the chosen text is written straight into the manager's
            // array element.
            Language_Changer(ld_loading_tip, i, ref loading_mgr.tip[i]);
        }

        // Only the first warning row is used. An empty warning sheet makes the list indexer throw.
        Language_Changer(ld_loading_warning, 0, ref str_warning);
        loading_mgr.txt_warning.text = str_warning;
    }
    public void LoadFromExcel_language(string filePath)
    {
        ExcelReader reader = new ExcelReader(filePath);
        // Both sheets come from the one workbook opened above.
        ld_loading_tip = reader.ReadList<Language_Data>("loading_tip");
        ld_loading_warning = reader.ReadList<Language_Data>("warning");
    }

    public string pathForDocumentsFile_Language(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = Application.dataPath + "/Raw/";

            return System.IO.Path.Combine(Application.streamingAssetsPath, "loading_tip.xlsx");

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string filepath = string.Empty;

            string newPath = System.IO.Path.Combine(Application.streamingAssetsPath, "loading_tip.xlsx");

            // Android keeps StreamingAssets inside the package, so the file is fetched with WWW
            // and copied to persistentDataPath. The loop waits for the fetch to finish.
            WWW reader = new WWW(newPath);

            while (!reader.isDone) { }

            string tempPath = Application.persistentDataPath + "/loading_tip.xlsx";

            File.WriteAllBytes(tempPath, reader.bytes);

            filepath = tempPath;

            return filepath;
        }
        else // Unity Editor 또는 Windows
        {

            string path = Application.dataPath;
            path = Application.dataPath + "/StreamingAssets/";
            return System.IO.Path.Combine(path, filename);
        }
    }

    public void Language_Changer(List<Language_Data> data, int content, ref string result_string)
    {
        // An index outside 0 to 15 matches no case. result_string then receives whatever output
        // held from the previous call, or null on the first call.
        switch (current_language)
        {
            case 0:
                output = data[content].eng;
                break;
            case 1:
                output = data[content].kor;
                break;
            case 2:
                output = data[content].port;
                break;
            case 3:
                output = data[content].french;
                break;
            case 4:
                output = data[content].german;
                break;
            case 5:
                output = data[content].china;
                break;
            case 6:
                output = data[content].taiwan;
                break;
            case 7:
                output = data[content].japan;
                break;
            case 8:
                output = data[content].russia;
                break;
            case 9:
                output = data[content].spain;
                break;
            case 10:
                output = data[content].itallia;
                break;
            case 11:
                output = data[content].dansk;
                break;
            case 12:
                output = data[content].dutch;
                break;
            case 13:
                output = data[content].norsk;
                break;
            case 14:
                output = data[content].svenska;
                break;
            case 15:
                output = data[content].turky;
                break;

        }

        result_string = output;
    }
}
