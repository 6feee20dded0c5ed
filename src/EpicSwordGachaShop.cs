/*
 * Sells normal draw stock for ruby: 2000 for one or 9000 for five. Buy counts are loaded in Awake
 * and saved to PlayerPrefs after each purchase. The Ask methods open a confirm dialog whose
 * callback is the matching Buy method. Buy checks ruby again, pays, adds stock through
 * EpicSwordGachaManager's clamping setter, closes the dialog and calls Ask again, so the player
 * can keep buying until ruby runs short.
 */
using UnityEngine;

public class EpicSwordGachaShop : MonoBehaviour
{
    public static EpicSwordGachaShop instance;

    private GameManager gm => GameManager.instance;

    [SerializeField]
    [Header("봉인된마검 구매 횟수")]
    public int gachaX1BuyCount;
    public int gachaX5BuyCount;

    public readonly string GACHA_X1_BUY_COUNT_SAVENAME = "epic_sword_gacha_x1_buy_count";
    public readonly string GACHA_X5_BUY_COUNT_SAVENAME = "epic_sword_gacha_x5_buy_count";
    public readonly int gachaX1Cost = 2000;
    public readonly int gachaX5Cost = 9000;

    private void Awake()
    {
        instance = this;
        Setting();
    }

    void Setting()
    {
        gachaX1BuyCount = gm.Load_Int_v3(GACHA_X1_BUY_COUNT_SAVENAME, 0);
        gachaX5BuyCount = gm.Load_Int_v3(GACHA_X5_BUY_COUNT_SAVENAME, 0);
    }

    public void AskBuyGachax1()
    {
        if (gm.ruby >= gachaX1Cost)
        {
            gm.mm.Open_Buy_Message(buy_message_type.buy, "SealedEpicSword", $"{gm.LanguageChanger_v2(gm.ep.ld_epicSword, 30)}", "ruby", gachaX1Cost, BuyGachax1);
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_ruby);
        }
        GameManager.instance.Play_SoundEff("click");
    }
    
    public void BuyGachax1()
    {
        // Checked again because this runs as the dialog callback, after the dialog opened.
        if (gm.ruby >= gachaX1Cost)
        {
            gm.ruby -= gachaX1Cost;
            EpicSwordGachaManager.instance.normalGacha++;
            gachaX1BuyCount++;

            RecordBuyGachax1();
            gm.Close_Buy_Message();
            AskBuyGachax1();
            GameManager.instance.Play_SoundEff("Cash");
        }
    }

    public void AskBuyGachax5()
    {
        if (gm.ruby >= gachaX5Cost)
        {
            gm.mm.Open_Buy_Message(buy_message_type.buy, "SealedEpicSword", $"{gm.LanguageChanger_v2(gm.ep.ld_epicSword, 31)}", "ruby", gachaX5Cost, BuyGachax5);
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_ruby);
        }
        GameManager.instance.Play_SoundEff("click");
    }

    public void BuyGachax5()
    {
        if (gm.ruby >= gachaX5Cost)
        {
            gm.ruby -= gachaX5Cost;
            // Adds 5 through the setter, so the stock is clamped and saved at once.
            EpicSwordGachaManager.instance.normalGacha += 5;
            gachaX5BuyCount++;

            RecordBuyGachax5();
            gm.Close_Buy_Message();
            AskBuyGachax5();
            GameManager.instance.Play_SoundEff("Cash");
        }
    }

    private void RecordBuyGachax1()
    {
        PlayerPrefs.SetInt(GACHA_X1_BUY_COUNT_SAVENAME, gachaX1BuyCount);
    }

    private void RecordBuyGachax5()
    {
        PlayerPrefs.SetInt(GACHA_X5_BUY_COUNT_SAVENAME, gachaX5BuyCount);
    }
}
