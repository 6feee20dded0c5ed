/*
 * Runs the reveal of one gacha stone slot that EpicSwordGachaManager coordinates. Reset hides the
 * slot and restores the closed stone. SetResultImage loads the result sprites and shows the slot.
 * OpenGacha builds a DOTween sequence that shakes the stone, fades in its shine and then calls
 * PlayOpen to reveal the sword. Slots share state through the manager singleton: PlayOpen reads
 * every slot's isDone to decide when the re-open tab appears, and SkipOpenSeq cuts the sequence
 * short.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class EpicSwordGacha : MonoBehaviour
{
    /// <summary>
    /// This field sets the open effects, the reveal sound and the index into the manager's shine
    /// sprites.
    /// </summary>
    public EpicSwordRankType rank;
    /// <summary>
    /// Indexes the manager's stone sprites.
    /// </summary>
    public EGachaType gachaType;
    public Button btnStone;
    public Animator objChain;
    public Image imgStoneShine;//C : gray / B : white / A : shine + red / S : shine + yellow;
    public Image imgEpicSword;
    public Image imgHon;
    public Image imgHonName;
    public Text txtHonName;

    public ParticleSystem effCircle;//C : none /  B : rare / A : unique / S : legend
    public ParticleSystem effOpenCircle;//C : white circle /  B : gold / A : red / S : legend

    public Animator aniStone;

    public AudioSource audio;
    public Sequence openSeq;

    /// <summary>
    /// PlayOpen sets this, and other slots read it to tell whether every active slot has opened.
    /// </summary>
    public bool isDone;

    public void Reset()
    {
        gameObject.SetActive(false);
        btnStone.gameObject.SetActive (true);
        btnStone.enabled = true;
        objChain.gameObject.SetActive(true);
        objChain.enabled = false;
        objChain.transform.localPosition = new Vector3(0, 0);
        objChain.transform.eulerAngles = new Vector3(0, 0, 0);

        // Alpha starts at 0 so the DOFade in AddBasicMove can bring the shine in.
        imgStoneShine.color = new Color(1, 1, 1, 0);        
        imgEpicSword.gameObject.SetActive(false);        
        imgHon.gameObject.SetActive(false);        
        imgHonName.gameObject.SetActive(false);        
        effCircle.gameObject.SetActive(false);        
        effOpenCircle.gameObject.SetActive(false);

        aniStone.enabled = true;
        isDone = false;
    }

    /// <summary>
    /// Both sprite arrays are indexed by enum integer values, so they need an entry for each rank
    /// and each gacha type.
    /// </summary>
    public void SetResultImage(string id)
    {
        string tmpIcon = "EpicSword/" + id;
        imgEpicSword.sprite = Resources.Load<Sprite>(tmpIcon);
        imgHon.sprite = Resources.Load<Sprite>("EpicSwordHon/" + id);
        imgStoneShine.sprite = EpicSwordGachaManager.instance.imgsStoneShine[(int)this.rank];
        btnStone.image.sprite = EpicSwordGachaManager.instance.imgsStone[(int)this.gachaType];
        
        //다국어 id 이름 교체
        txtHonName.text = EpicSwordManager.instance.GetEpicSwordInfo(id).sword_name;


        gameObject.SetActive(true);
    }

    /// <summary>
    /// Disabling the button stops a second press from starting another sequence.
    /// </summary>
    public void OpenGacha()
    {
        btnStone.enabled = false;
        aniStone.enabled = false;

        openSeq = DOTween.Sequence();
        AddBasicMove();

        // The default branch covers C and B: a white open circle and no effCircle. A uses the soul
        // attack colour and S uses red, and both show effCircle 1.25 seconds in.
        switch (rank)
        {
            default:
                effOpenCircle.startColor = Color.white;
                break;
            case EpicSwordRankType.A:
                effCircle.startColor = GameManager.instance.clr_soulatk;
                effOpenCircle.startColor = GameManager.instance.clr_soulatk;
                openSeq.InsertCallback(1.25f, EnableEffCircle);
                break;
            case EpicSwordRankType.S:
                effCircle.startColor = Color.red;
                effOpenCircle.startColor = Color.red;
                openSeq.InsertCallback(1.25f, EnableEffCircle);
                break;
        }
        
        openSeq.Play();

        objChain.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
        objChain.enabled = true;

        GameManager.instance.Play_SoundEff("locker");

        EpicSwordGachaManager.instance.tabOpenAll.SetActive(false);

        // The skip button appears only outside normalx5 and only for ranks whose enum value is
        // above B's.
        if (EpicSwordGachaManager.instance.curGachaType != EGachaType.normalx5 && (int)this.rank > (int)EpicSwordRankType.B)
        {
            EpicSwordGachaManager.instance.btnSkip.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The shake lasts 3 seconds. The shine fade starts at 1 second and also ends at 3 seconds, and
    /// the appended callback runs PlayOpen after the shake.
    /// </summary>
    private void AddBasicMove()
    {
        openSeq.Append(btnStone.transform.DOShakePosition(3f, 5f, 50, 90, false, false));
        openSeq.Insert(1f, imgStoneShine.DOFade(1, 2f));
        openSeq.AppendCallback(PlayOpen);        
    }

    private void EnableEffCircle()
    {
        effCircle.gameObject.SetActive(true);
    }

    private void PlayOpen()
    {
        effOpenCircle.gameObject.SetActive(true);
        btnStone.gameObject.SetActive(false);
        objChain.gameObject.SetActive(false);
        imgEpicSword.gameObject.SetActive(true);
        imgHon.gameObject.SetActive(true);
        imgHonName.gameObject.SetActive(true);
        // This is set before the loop below so that this slot already counts as opened.
        isDone = true;

        this.audio.Stop();
        switch (rank)
        {
            case EpicSwordRankType.S:
                audio.clip = Resources.Load<AudioClip>("Sounds/lvup");
                break;
            default:
                audio.clip  = Resources.Load<AudioClip>("Sounds/unlock");
                break;
        }
        audio.loop = false;
        this.audio.Play();
        // The loop stops at the first active slot still pending. It reaches the last index, and
        // shows tabReOpen, only if every earlier active slot is done and the last one is inactive
        // or done. Inactive slots are ignored.
        for(int index=0; index < EpicSwordGachaManager.instance.epicSwordGachas.Length; index++)
        {
            if(EpicSwordGachaManager.instance.epicSwordGachas[index].gameObject.activeSelf == true && EpicSwordGachaManager.instance.epicSwordGachas[index].isDone == false)
            {
                break;
            }

            if(index == EpicSwordGachaManager.instance.epicSwordGachas.Length-1)
            {
                EpicSwordGachaManager.instance.tabReOpen.SetActive(true);
            } 
        }

        //일반 x5가 아닐때 4단계 이하는 모션이 적용 안되므로 이 스크립트가 꺼지지 않는 상황이 발생함.
        //결국 여기로 넘어오고 이제는 가챠 버튼이 꺼지고 철거버튼을 누르지 못하는 상황 발생.   -> hotfix  
        EpicSwordGachaManager.instance.btnSkip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pausing keeps the sequence from reaching its appended PlayOpen callback, so the reveal runs
    /// here at once.
    /// </summary>
    public void SkipOpenSeq()
    {
        openSeq.Pause();
        PlayOpen();
    }

}
