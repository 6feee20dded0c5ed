/*
 * Loads per-language text rows from the cartoon_script sheet of an Excel file and writes the row
 * for the saved language into the opening manager's strings and Text labels. Awake reads the
 * language index from PlayerPrefs, storing 1 on first run, loads the list, then fills opening line
 * i from row i through Language_Changer. The sheet therefore needs at least as many rows as
 * str_line has entries. Change_Language stores the current index and reloads the list.
 */
using ExcelToObject;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ExcelParser_Cartoon : MonoBehaviour
{

    public List<Language_Data> ld_cartoon = new List<Language_Data>();

    /// <summary>
    /// Selects one column in Language_Changer; values 0 to 15 each pick a column, for example 1
    /// picks kor.
    /// </summary>
    public int current_language { get; set; }

    public OpeningManager_v2 opening_mgr;

    /// <summary>
    /// Holds the last text Language_Changer picked. An index with no matching case leaves it at its
    /// previous value.
    /// </summary>
    string output;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("current_language"))
        {
            PlayerPrefs.SetInt("current_language", 1);
        }

        current_language = PlayerPrefs.GetInt("current_language");

        Load();

        // Row i of the sheet supplies line i. If the sheet has fewer rows than there are lines,
        // the list indexer throws.
        for(int i = 0; i < opening_mgr.str_line.Length; i++)
        {
            Language_Changer(ld_cartoon, i, ref opening_mgr.str_line[i]);
            opening_mgr.txt_line[i].text = opening_mgr.str_line[i];
        }
    }

    /// <summary>
    /// Callers set current_language first. This stores it and reloads the sheet, but does not
    /// rewrite the labels already filled in Awake.
    /// </summary>
    public void Change_Language()
    {
        PlayerPrefs.SetInt("current_language", current_language);
        current_language = PlayerPrefs.GetInt("current_language");
        Load();
    }

    public void Load()
    {
        string filepath = pathForDocumentsFile_Language("cartoon_script.xlsx");
        LoadFromExcel_language(filepath);
    }

    public void LoadFromExcel_language(string filePath)
    {
        ExcelReader reader = new ExcelReader(filePath);

        ld_cartoon = reader.ReadList<Language_Data>("cartoon_script");
    }

    /// <summary>
    /// Returns a path the Excel reader can open. iOS, the editor and desktop read from
    /// StreamingAssets directly; Android reads from a copy placed in persistentDataPath.
    /// </summary>
    public string pathForDocumentsFile_Language(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) //또는 아이폰만 될 수있다 에디터에서는 에러난다 , 아이폰, 맥os
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);

            return System.IO.Path.Combine(Application.streamingAssetsPath, "cartoon_script.xlsx");
        }

        else if (Application.platform == RuntimePlatform.Android)
        {
            string filepath = string.Empty;

            string newPath = System.IO.Path.Combine(Application.streamingAssetsPath, "cartoon_script.xlsx");

            // On Android, StreamingAssets sits inside the package, so the bytes are fetched with
            // WWW and written to persistentDataPath where a file reader can open them. The empty
            // loop blocks until the fetch is done.
            WWW reader = new WWW(newPath);

            while (!reader.isDone) { }

            string tempPath = Application.persistentDataPath + "/cartoon_script.xlsx";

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
        // Each case reads one column of the row, in order from 0 eng to 15 turky. A content index
        // past the end of the list throws.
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
