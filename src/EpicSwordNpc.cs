/*
 * Drives a dialog NPC: EnterDialog shows a random line from indices 0 to 16 of the localized set,
 * since Random.Range with ints excludes the maximum. Pressing btnBoobs runs a coroutine that shows
 * a bonus portrait and a line from 17 to 26, waits one real-time second, and closes the window if
 * it is still open. It then restores the portrait and the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class EpicSwordNpc : MonoBehaviour
{
    public static EpicSwordNpc instance;
    public Button btnBoobs;

    public Image imgNpc;
    public Image imgChatBubble;

    public Text txtLine;

    public GameObject window;

    private readonly string imgPath_Normal = "portrait_lara";
    private readonly string imgPath_Bonus = "portrait_lara_shy";

    #region 유니티 함수
    private GameManager gm { get { return GameManager.instance; } }
    private void Awake()
    {
        instance = this;
    }
    #endregion

    #region 외부 인터페이스
    public void EnterDialog()
    {
        // Switching the bubble off and then on makes Unity run its OnEnable handling again, even
        // if it was already visible.
        imgChatBubble.gameObject.SetActive(false);
        imgChatBubble.gameObject.SetActive(true);


        txtLine.text = gm.LanguageChanger_v2(gm.ep.ld_epicSwordNpc, Random.Range(0, 17));
    }

    public void TouchBoobs()
    {
        StartCoroutine(CorGetOut());
    }
    #endregion
    #region 내부 인터페이스
    private IEnumerator CorGetOut()
    {
        // Disabled so the coroutine cannot be started again while it runs.
        btnBoobs.enabled = false;
        imgNpc.sprite = Resources.Load<Sprite>("Dialog/" + imgPath_Bonus);
        imgChatBubble.gameObject.SetActive(false);
        imgChatBubble.gameObject.SetActive(true);
        txtLine.text = gm.LanguageChanger_v2(gm.ep.ld_epicSwordNpc, Random.Range(17, 27));

        // Realtime, so the wait still runs out when timeScale is zero.
        yield return new WaitForSecondsRealtime(1f);
        if (window.activeSelf)
        {
            window.SetActive(false);
            // The window was closed here, not through its own close path, so the escape handler it
            // pushed is removed by hand.
            EscapeKeyHandler.instance.RemoveLastEscDel();
            gm.mm.Pop_Message(gm.lm.kicked_out);
        }

        imgNpc.sprite = Resources.Load<Sprite>("Dialog/" + imgPath_Normal);

        btnBoobs.enabled = true;
    }

    #endregion

}
