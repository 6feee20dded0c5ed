/*
 * Plays blade effects from pools of AudioSources. Each call uses the first one whose GameObject is
 * inactive, places it near the player on x with its y kept, picks clip Dead_0, Dead_1 or Dead_2,
 * and plays it after a delay of 0.15 seconds. If every pooled object is active, the call does
 * nothing; an entry can be used again only after its GameObject is inactive.
 */
using UnityEngine;

public class EpicSwordPerkEffectManager : MonoBehaviour
{
    public static EpicSwordPerkEffectManager instance;
    public AudioSource[] effCritBlade;
    public AudioSource[] effSoulBlade;

    public GameObject effAutoBuffAtk;
    public GameObject effAutoBuffSoul;

    #region 유니티 기본 함수
    private void Awake()
    {
        instance = this;
    }
    #endregion

    #region 외부 기능 함수
    public void ActiveCritBlade()
    {
        for (int i = 0; i < effCritBlade.Length; i++)
        {
            if (!effCritBlade[i].gameObject.activeSelf)
            {
                effCritBlade[i].gameObject.SetActive(true);
                // The x offset is random in front of the player (from -0.3 to 3); ActiveSoulBlade
                // uses a wider range.
                effCritBlade[i].gameObject.transform.position = new Vector3(Player.instace.transform.position.x + Random.Range(-0.3f, 3f), effCritBlade[i].gameObject.transform.position.y);
                effCritBlade[i].clip = Resources.Load<AudioClip>("Sounds/Dead_" + Random.Range(0, 3));
                effCritBlade[i].PlayDelayed(0.15f);
                break;
            }
        }
    }

    public void ActiveSoulBlade()
    {
        for (int i = 0; i < effSoulBlade.Length; i++)
        {
            if (!effSoulBlade[i].gameObject.activeSelf)
            {
                effSoulBlade[i].gameObject.SetActive(true);
                effSoulBlade[i].gameObject.transform.position = new Vector3(Player.instace.transform.position.x + Random.Range(-0.5f, 4f), effSoulBlade[i].gameObject.transform.position.y);
                effSoulBlade[i].clip = Resources.Load<AudioClip>("Sounds/Dead_" + Random.Range(0, 3));
                effSoulBlade[i].PlayDelayed(0.15f);
                break;
            }
        }
    }
    #endregion
}
