using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The big-number display rules: NumberChanger's letter tiers and BigIntStringfier's abridged form.
public class NumberFormatTests
{
    static string Ten(int zeros, string head = "1")
    {
        return head + new string('0', zeros);
    }

    // A NumberChanger with the tails the main scene sets.
    static NumberChanger MakeNumberChanger()
    {
        EngineHost.Reset();
        var obj = new GameObject("NumberChanger");
        obj.SetActive(false);
        var nc = obj.AddComponent<NumberChanger>();
        Scenes.SetNumberTails(nc);
        obj.SetActive(true);
        return nc;
    }

    [Fact]
    public void Changer_ShowsOneDecimalAndTheTierLetter()
    {
        var nc = MakeNumberChanger();
        var txt = new GameObject("txt").AddComponent<Text>();

        nc.Changer(null, new BigInteger("999"), txt);
        Assert.Equal("999", txt.text);
        // Digits below the shown one are cut, not rounded.
        nc.Changer(null, new BigInteger("999999"), txt);
        Assert.Equal("999.9A", txt.text);
        nc.Changer("+", new BigInteger("2500000"), txt);
        Assert.Equal("+2.5B", txt.text);
        // Tiers built in Awake: CA = 10^237, LA = 10^939.
        nc.Changer(null, new BigInteger(Ten(237, "25")), txt);
        Assert.Equal("25.0CA", txt.text);
        nc.Changer(null, new BigInteger(Ten(939, "3")), txt);
        Assert.Equal("3.0LA", txt.text);
    }

    [Fact]
    public void LogZip_IsExactUpTo96BitsAndFromTheLogAbove()
    {
        var s = new BigIntStringfier();
        Assert.Equal("999", s.ConvertToLogZipStr(new BigInteger("999")));
        Assert.Equal("1.2B", s.ConvertToLogZipStr(new BigInteger("1234567")));
        // 41 digits (136 bits): group 12 is "M", with two digits before the dot.
        Assert.Equal("12.3M", s.ConvertToLogZipStr(new BigInteger(Ten(37, "1234"))));
        Assert.Equal("0", s.ConvertToLogZipStr(new BigInteger("-5")));
    }

    [Fact]
    public void Abridged_ReadsBackToTheNumber()
    {
        var s = new BigIntStringfier();
        Assert.Equal("1500000", s.ConvertAbridgedToBigInteger("1.5B").ToString());
        Assert.Equal("27000", s.ConvertAbridgedToBigInteger(s.ConverToAbridgedStr(new BigInteger("27000"))).ToString());
        // A value under 1000 is saved without a letter.
        Assert.Equal("123", s.ConvertAbridgedToBigInteger("123").ToString());
    }
}
