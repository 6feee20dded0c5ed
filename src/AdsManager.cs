using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded ads of the royal letter: the letter's ad button shows a video and a finished video
/// pays reward_ruby. With skip on (VIP tier 1) the letter pays at once without an ad.
/// </summary>
public class AdsManager : MonoBehaviour
{
    // Set by CashManager.Refresh_Vip_Buff; MailManager then shows the royal letter without the
    // ad button.
    public bool skip;

    public int reward_ruby;

    readonly string REWARDED_PLACEMENT = "rewardedVideo";

    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;

        reward_ruby = 50;
    }

    /// <summary>
    /// Royal letter's ad button: shows a rewarded video, then closes the letter.
    /// </summary>
    public void Show_Rewarded_Ad()
    {
        if (!Advertisement.IsReady(REWARDED_PLACEMENT))
        {
            gm.mail_mgr.Close();
            return;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = Handle_Show_Result;
        Advertisement.Show(REWARDED_PLACEMENT, options);
    }

    void Handle_Show_Result(ShowResult result)
    {
        // Only a video watched to the end pays and counts as a view.
        if (result == ShowResult.Finished)
        {
            gm.info.total_ad_view++;
            PlayerPrefs.SetInt("total_ad_view", gm.info.total_ad_view);
            gm.info.info_total_ad_view.text = string.Format("{0}", gm.info.total_ad_view);

            Get_Reward();
        }
        else
        {
            Debug.Log("AdsManager: ad " + result + ", no reward");
        }

        gm.mail_mgr.Close();
    }

    /// <summary>
    /// Pays the royal letter's ruby.
    /// </summary>
    public void Get_Reward()
    {
        gm.ruby += reward_ruby;
        gm.as_cash.Play();
    }
}
