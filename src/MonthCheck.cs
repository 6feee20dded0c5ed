using UnityEngine;

/// <summary>
/// Keeps the cash spent this month and resets the monthly purchase counts when the server's
/// month changes.
/// </summary>
public class MonthCheck : MonoBehaviour
{
    public static MonthCheck instance;

    public readonly string LAST_MONTH_SAVENAME = "last_month";
    public readonly string MONTHLY_SPEND_CASH_SAVENAME = "monthly_spend_cash";

    public int monthlySpendCash;

    void Awake()
    {
        instance = this;
        monthlySpendCash = PlayerPrefs.GetInt(MONTHLY_SPEND_CASH_SAVENAME);
    }

    public void SaveMonthlySpendCash()
    {
        PlayerPrefs.SetInt(MONTHLY_SPEND_CASH_SAVENAME, monthlySpendCash);
    }

    /// <summary>
    /// Compares the month of the last server date (MM/DD/YYYY) with the one saved, and saves the
    /// new one when it differs.
    /// </summary>
    public bool IsMonthChanged()
    {
        string server_dt = GameManager.instance.daily_check.backgounrd_server_dt;
        string month = server_dt.Substring(0, 2) + "/" + server_dt.Substring(6, 4);
        if (PlayerPrefs.GetString(LAST_MONTH_SAVENAME) == month)
        {
            return false;
        }
        PlayerPrefs.SetString(LAST_MONTH_SAVENAME, month);
        return true;
    }

    public void ResetMonthlyPurchaseReward()
    {
        monthlySpendCash = 0;
        SaveMonthlySpendCash();
    }

    public void ResetMonthlyPackageBuyCount()
    {
        GameManager.instance.cash_mgr.ResetPackageBuyCount();
    }
}
