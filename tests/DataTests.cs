using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The workbooks and tables load through the game's own parsers, with the rows the code indexes
// and every column filled.
public class DataTests
{
    // Each public field of the row type holds a value in at least one row, so a column missing
    // from its sheet is seen.
    static void AssertColumnsFilled(string list_name, IList rows)
    {
        Assert.True(rows.Count > 0, list_name + " is empty");
        var empty = new List<string>();
        foreach (FieldInfo field in rows[0].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // The converted tables' underscore fields are no columns.
            if (field.Name.StartsWith("_"))
            {
                continue;
            }
            object blank = field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null;
            bool filled = false;
            foreach (object row in rows)
            {
                object value = field.GetValue(row);
                filled |= value != null && !value.Equals(blank) && !"".Equals(value);
            }
            if (!filled)
            {
                empty.Add(field.Name);
            }
        }
        Assert.True(empty.Count == 0, list_name + " never fills " + string.Join(", ", empty));
    }

    [Fact]
    public void ExcelParser_LoadsEveryWorkbook()
    {
        TestWorld.Reset();
        var obj = new GameObject("ExcelParser");
        obj.SetActive(false);
        var ep = obj.AddComponent<ExcelParser>();
        // A sheet missing from a workbook throws here.
        ep.LoadFromExcel_question(ep.pathForDocumentsFile("Data.xlsx"));
        ep.LoadFromExcel_epic_sword(ep.pathForDocumentsFile("EpicSwordData.xlsx"));
        ep.LoadFromExcel_TowerDungeon(ep.pathForDocumentsFile("TowerDungeon.xlsx"));
        ep.LoadFromExcel_language(ep.pathForDocumentsFile_Language("Language.xlsx"));
        ep.LoadFromExcel_Language_Perk(ep.pathForDocumentsFile_Language("Language.xlsx"));
        for (int lang = 15; lang >= 0; lang--)
        {
            PlayerPrefs.SetInt("current_language", lang);
            ep.Refresh_Language();
            Assert.NotEmpty(ep.dialog_opening);
        }

        // The rows of every loaded list, by row type: each column holds a value somewhere.
        var rows_by_type = new Dictionary<Type, List<object>>();
        foreach (FieldInfo field in typeof(ExcelParser).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var list = field.GetValue(ep) as IList;
            if (list == null)
            {
                continue;
            }
            foreach (object row in list)
            {
                // ld_perk_name and ld_perk_info hold one list per perk tree.
                foreach (object item in row is IList ? (IList)row : new[] { row })
                {
                    if (!rows_by_type.ContainsKey(item.GetType()))
                    {
                        rows_by_type[item.GetType()] = new List<object>();
                    }
                    rows_by_type[item.GetType()].Add(item);
                }
            }
        }
        foreach (var rows in rows_by_type)
        {
            AssertColumnsFilled(rows.Key.Name, rows.Value);
        }

        // Rows the code indexes: a stage, swordsmanship level and quest reward per stage up to
        // the stage cap, a tower reward per floor, a pet per pet_stat_type, the fixed text rows.
        Assert.True(ep.list_zip_data_monster.Count > 30000);
        Assert.True(ep.list_zip_data_soul.Count > 30000);
        Assert.True(ep.list_zip_data_sword.Count > 30000);
        Assert.True(ep.data_quest_reward.Count > 30000);
        Assert.Equal(4, ep.data_quest_reward[1].reward_grade.Length);
        Assert.True(ep.data_TowerDungeonReward.Count > 100);
        Assert.Equal(Enum.GetValues(typeof(pet_stat_type)).Length, ep.data_pet.Count);
        Assert.True(ep.ld_global_info.Count >= 168);
        Assert.True(ep.ld_mob_name.Count >= 74);
        Assert.Equal(9, ep.ld_perk_name[1].Count);
    }

    [Fact]
    public void LoadingTipsCartoonAndCsvTables_Load()
    {
        TestWorld.Reset();
        // The managers the parsers fill stay inactive; only the parsers wake.
        var managers = new GameObject("managers");
        managers.SetActive(false);
        var loading_mgr = managers.AddComponent<LoadingSceneManager>();
        loading_mgr.tip = new string[10];
        loading_mgr.txt_warning = managers.AddComponent<Text>();
        var opening = managers.AddComponent<OpeningManager_v2>();
        opening.str_line = new string[8];
        opening.txt_line = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            opening.txt_line[i] = new GameObject("line").AddComponent<Text>();
        }

        var parsers = new GameObject("parsers");
        parsers.SetActive(false);
        var loading_ep = parsers.AddComponent<ExcelParser_loading>();
        loading_ep.loading_mgr = loading_mgr;
        var cartoon_ep = parsers.AddComponent<ExcelParser_Cartoon>();
        cartoon_ep.opening_mgr = opening;
        parsers.SetActive(true);

        AssertColumnsFilled("ld_loading_tip", loading_ep.ld_loading_tip);
        AssertColumnsFilled("ld_loading_warning", loading_ep.ld_loading_warning);
        Assert.All(loading_mgr.tip, tip => Assert.False(string.IsNullOrEmpty(tip)));
        Assert.False(string.IsNullOrEmpty(loading_mgr.txt_warning.text));
        AssertColumnsFilled("ld_cartoon", cartoon_ep.ld_cartoon);
        Assert.All(opening.txt_line, line => Assert.False(string.IsNullOrEmpty(line.text)));

        // CSV tables: every column holds a value; the perk table has a row per exp bucket, read as ints.
        foreach (string table in new[] { "helper_data", "perk_data" })
        {
            var rows = CSVReader.Read(table);
            foreach (string column in rows[0].Keys)
            {
                Assert.Contains(rows, row => row.ContainsKey(column) && !"".Equals(row[column]) && !0.Equals(row[column]));
            }
        }
        var perk = CSVReader.Read("perk_data");
        for (int i = 0; i <= 100; i++)
        {
            Assert.IsType<int>(perk[i]["perk_exp_gain"]);
        }
    }
}
