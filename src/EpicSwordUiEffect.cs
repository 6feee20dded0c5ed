/*
 * Plays the sword screen's feedback for crafting, upgrading, equipping, mastery and perk
 * level-ups. It combines WorldEffect UI particles, GameManager sound effects and DOTween shakes of
 * the sword image held by EpicSwordManager's uiSystem. Awake publishes the component through the
 * static instance, so callers can use it only after this object has awakened. Multi-step effects
 * use a DOTween sequence or a coroutine so the hammer hit comes first and the burst follows after
 * a fixed delay.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EpicSwordUiEffect : MonoBehaviour
{
    public static EpicSwordUiEffect instance;
    public Image effEquip;

    /// <summary>
    /// Each call to the matching Effect method overwrites these references with a new sequence; an
    /// earlier sequence that is still playing is not stopped here.
    /// </summary>
    Sequence craftSeq;
    Sequence equipSeq;
    Sequence MasterySeq;

    private void Awake()
    {
        instance = this;
    }

    #region craft
    public void Effect_Craft()
    {
        // The hammer effect and hammering sound both fire at time 0. The interval pushes the next
        // callback to 0.65 s, where Effect_LevelUp adds fireworks, a shake and the unlock sound.
        craftSeq = DOTween.Sequence();
        craftSeq.AppendCallback(() => Hammering());
        craftSeq.InsertCallback(0, () => GameManager.instance.Play_SoundEff("hammering"));
        craftSeq.AppendInterval(0.65f);
        craftSeq.AppendCallback(() => Effect_LevelUp());
        craftSeq.Play();
    }

    void Hammering()
    {
        WorldEffect.instace.ActiveUiEffect(EWorldEffectType.hammering, new Vector3(135, 120), 1);
    }

    public void Effect_LevelUp()
    {
        WorldEffect.instace.ActiveUiEffect(EWorldEffectType.fireWork, new Vector3(135, 115), 1);
        EpicSwordManager.instance.uiSystem.Info_Sword_Img.transform.DOShakePosition(0.5f, 5);
        GameManager.instance.Play_SoundEff("unlock");
    }

    public void Effect_Evolution()
    {
        WorldEffect.instace.ActiveUiEffect(EWorldEffectType.lightPop, new Vector3(135, 120), 1);
    }
    #endregion

    #region 업그레이드
    public void Effect_Upgrade(int count)
    {
        // The coroutine spreads out the fireworks, while the shake below starts at once and runs
        // only once, whatever the count.
        StartCoroutine(CorUpgrade(count));
        EpicSwordManager.instance.uiSystem.Info_Sword_Img.transform.DOShakePosition(0.5f, 5);
    }
    IEnumerator CorUpgrade(int count)
    {
        // With count 3, fireworks and sound fire at 0, 0.2 and 0.4 s; a count of zero or less
        // plays nothing. Realtime waits keep the spacing even when Time.timeScale changes.
        for (int i = 0; i < count; i++)
        {
            WorldEffect.instace.ActiveUiEffect(EWorldEffectType.fireWork, new Vector3(135, 115), 1);
            GameManager.instance.Play_SoundEff("getItem");
            yield return new WaitForSecondsRealtime(0.2f);
        }
    }
    #endregion

    #region equip
    public void Effect_Equip()
    {
        EpicSwordManager.instance.uiSystem.Info_Sword_Img.transform.DOShakePosition(0.3f, 5);

        effEquip.sprite = EpicSwordManager.instance.uiSystem.Info_Sword_Img.sprite;
        // Turning the object off and back on makes Unity run its enable callbacks again, so the
        // effect restarts even if it is still active from a previous equip.
        effEquip.gameObject.SetActive(false);
        effEquip.gameObject.SetActive(true);
    }
    #endregion

    #region Mastery
    public void Effect_MasteryUp()
    {
        MasterySeq = DOTween.Sequence();
        MasterySeq.AppendCallback(() => Hammering());
        MasterySeq.InsertCallback(0, () => GameManager.instance.Play_SoundEff("hammering"));
        // Same pattern as crafting, but with a 0.5 s gap before the pop and square effects.
        MasterySeq.AppendInterval(0.5f);
        MasterySeq.AppendCallback(() => Square());
        MasterySeq.Play();
    }

    void Square()
    {
        WorldEffect.instace.ActiveUiEffect(EWorldEffectType.pop, new Vector3(135, 115), 1);
        WorldEffect.instace.ActiveUiEffect(EWorldEffectType.square, new Vector3(135, 115), 1);
        EpicSwordManager.instance.uiSystem.Info_Sword_Img.transform.DOShakePosition(0.5f, 5);
        GameManager.instance.Play_SoundEff("upgrade");
    }
    #endregion
    #region PerkLvUp

    public void Effect_PerkLvUp()
    {
        WorldEffect.instace.ActiveUiEffect(EWorldEffectType.fireWork, new Vector3(-135, 30), 1);
        GameManager.instance.Play_SoundEff("unlock");
    }
    #endregion
}
