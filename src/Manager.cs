/// <summary>
/// Short calls that hand on to the manager doing the work, for scripts that keep no GameManager
/// reference.
/// </summary>
public static class Manager
{
    /// <summary>
    /// Shows a short message to the player.
    /// </summary>
    public static void Messaging(string message)
    {
        GameManager.instance.mm.Pop_Message(message);
    }

    /// <summary>
    /// Credits ea of the resource (num picks the kind where a type has several, e.g. a helper) and
    /// lists it in the reward window.
    /// </summary>
    public static void Get_Item(Resourse_Type resourse_type, int num, int ea)
    {
        GameManager.instance.mm.Get_Item(resourse_type, num, ea);
    }

    public static void CloseGetItem()
    {
        GameManager.instance.mm.win_get_item_list.SetActive(false);
    }

    public static void SaveCloudData()
    {
        GameManager.instance.cloud.SaveData();
    }

    public static void StartDialog(string dialog_path, bool is_all_window_close)
    {
        GameManager.instance.mm.Active_Dialog_V2(dialog_path, is_all_window_close);
    }

    /// <summary>
    /// Adds real money spent to the player's totals (VIP level and monthly spending).
    /// </summary>
    public static void AddTotalCash(int cash)
    {
        GameManager.instance.cash_mgr.AddCash(cash);
    }
}
