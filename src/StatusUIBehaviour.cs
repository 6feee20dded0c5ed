using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RTT/RTS 의 유닛 HP바 behaviour
/// </summary>
public class StatusUIBehaviour : MonoBehaviour
{
    private Image BarImage = null;
    private Text PointText = null;
    private Text NameText = null;
    private Image SoulGaugeImage;
    private Text SoulGaugePercentText;

    private void Awake()
    {
        // Replaced by SetFields, which must be called before any other setter.
        BarImage = gameObject.GetComponent<Image>(); // 스스로를 참조하는 경우도 있다.
    }

    public void SetName(string str)
    {
        NameText.text = str;
    }

    public void SetPointText(string hpDisplayStr)
    {
        PointText.text = hpDisplayStr;
    }

    public void SetPointPercent(float ratio)
    {
        BarImage.fillAmount = ratio;
    }

    public void SetSoulGauge(float percent)
    {
        SoulGaugeImage.fillAmount = percent;
        string tempStr = string.Format("{0:N1}%", percent * 100);
        SoulGaugePercentText.text = tempStr;
    }

    public void SetFields(Image barImg, Text pointTxt, Text nameTxt, Image soulGauge, Text soulPecentText)
    {
        BarImage = barImg;
        PointText = pointTxt;
        NameText = nameTxt;
        SoulGaugeImage = soulGauge;
        SoulGaugePercentText = soulPecentText;

        // All fields are assigned before validation, so a throw still leaves the earlier ones set.
        if (barImg == null)
        {
            throw new System.Exception("다음 필드는 null 이며 , 이 코드의 비정상 작동을 유발합니다.  BarImage");
        }
        if (pointTxt == null)
        {
            throw new System.Exception("다음 필드는 null 이며 , 이 코드의 비정상 작동을 유발합니다.  PointText");
        }
        if (nameTxt == null)
        {
            throw new System.Exception("다음 필드는 null 이며 , 이 코드의 비정상 작동을 유발합니다.  NameText");
        }
        if (soulGauge == null)
        {
            throw new System.Exception("다음 필드는 null 이며 , 이 코드의 비정상 작동을 유발합니다.  soulGauge");
        }
        if (soulPecentText == null)
        {
            throw new System.Exception("다음 필드는 null 이며 , 이 코드의 비정상 작동을 유발합니다.  soulPecentText");
        }

    }

    public void SetPointFillAmount(BigInteger cur, BigInteger max)
    {

        // 문제는, (int)float/BigInt 두 개를 나누면 몫의 정수 부분만 나온다. ⇒ 100을 곱해줌.
        // 보다 정밀한 숫자를 얻기 위해 몫의 문자열 길이를 검사하고 , 문자열 길이가 특정 자릿수를 넘어갈 경우 문자열 잘라냄.
        string armorPostBigIntStr = (cur * 100 / max).ToString();
        // 몫의 문자열 길이가 5 이상일 경우 ex ) 93395
        if (armorPostBigIntStr.Length > 5) // 5 = 이 메서드의 game design 에 맞추어 구한 magic number
        {
            // 앞에서부터 5자리 (0~4) 만 사용
            armorPostBigIntStr = armorPostBigIntStr.Substring(0, 5);
        }
        // 숫자 문자열 포멧을 일반 float형으로 바꾸기 , 85 => 0.85 가 되는 셈
        float posPercentFloat = System.Convert.ToSingle(armorPostBigIntStr) * 0.01f;
        BarImage.fillAmount = posPercentFloat;

    }
}
