/*
 * Wires a PvP fighter's visuals to the child objects under its Player node. Initialize must run
 * before the other methods: it captures effect positions from the Back object and builds the skin
 * and motion controllers. For avatars not marked display-only, it also builds the effect
 * controller and hands the HP and soul-attack gauge elements to the status UI.
 * PlayAttackMotionRandomly then uses the motion and effect controllers to play a motion and its
 * sword effect.
 */
using Keiwando.BigInteger;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PvpAvatar : MonoBehaviour
{ 

    public MotionController AnimController;
    public StatusUIBehaviour Hp_Bar_UI;
    public EffectController EffController;

    public SkinGraphicController SkinController;
   
    public Vector3 PosDamTextToPop;
    public Vector3 PosHitEffectToPop;
    public Vector3 PosSwordLineEffectToPlay;

    /// <summary>
    /// When true, Initialize skips the effect controller and status UI wiring, so EffController and
    /// Hp_Bar_UI keep whatever they already held.
    /// </summary>
    public bool isForDisplayOnly = false;

    public void SetSwordChange( int kind , int size)
    {
        EffController.SyncSwordKind(kind);
        EffController.SyncSwordSize(size);
    }

    public void Initialize()
    {
        

        // Positions are copied once as Vector3 values, so they do not follow the avatar if it
        // moves later; the damage text sits 1.5 units above the Back object. Each Find returns
        // null for a missing name, so the path Player/Img_Player/Back must exist.
        PosDamTextToPop = gameObject.transform.Find("Player").Find("Img_Player").Find("Back").gameObject.transform.position +  new Vector3(0,1.5f,0);
        PosHitEffectToPop = gameObject.transform.Find("Player").Find("Img_Player").Find("Back").gameObject.transform.position ;
        PosSwordLineEffectToPlay = gameObject.transform.Find("Player").Find("Img_Player").Find("Back").transform.position;
        SkinController = new SkinGraphicController(this.gameObject.transform.Find("Player"));

        AnimController = new MotionController(GetThisAvatarAnimators());

        if (!isForDisplayOnly)
        {
            EffController = new EffectController(this.gameObject.transform.Find("Player"));

            Hp_Bar_UI = this.gameObject.GetComponentInChildren<StatusUIBehaviour>();


            // These lookups need the status UI to have children named Monster Info and SoulAttack
            // with the listed descendants; any missing name breaks the chain with a null
            // reference.
            Image Mon_Hp_Gauge = Hp_Bar_UI.gameObject.transform.Find("Monster Info").Find("HP_Gauge").Find("Image_Hp_Gauge").GetComponent<Image>();
            Text name = Hp_Bar_UI.gameObject.transform.Find("Monster Info").transform.Find("Text_Name").GetComponent<Text>();
            Text Gauge_Percent = Hp_Bar_UI.gameObject.transform.Find("Monster Info").Find("HP_Gauge").Find("Text_Hp_Percent").GetComponent<Text>();
            Text Atk_Gauge_Percent = Hp_Bar_UI.gameObject.transform.Find("SoulAttack").Find("Text").GetComponent<Text>();
            Image Atk_Gauge = Hp_Bar_UI.gameObject.transform.Find("SoulAttack").Find("Mask").Find("Image_Gauge").GetComponent<Image>();


            Hp_Bar_UI.SetFields(Mon_Hp_Gauge, Gauge_Percent, name, Atk_Gauge , Atk_Gauge_Percent);

        }
        
    }




    /// <summary>
    /// Maps each of the five animated parts to the Animator on its child object; the five keys are
    /// distinct, so none of the Add calls meets a duplicate.
    /// </summary>
    Dictionary<EPlayerAnimPartType , Animator> GetThisAvatarAnimators()
{
    Animator swordAnim = this.gameObject.transform.Find("Player").Find("Sword").gameObject.GetComponent<Animator>();
    Animator bodyAnim = this.gameObject.transform.Find("Player").Find("Img_Player").gameObject.GetComponent<Animator>();
    Animator helmetAnim = this.gameObject.transform.Find("Player").Find("Img_Player").Find("Helmet").gameObject.GetComponent<Animator>();
    Animator backAnim = this.gameObject.transform.Find("Player").Find("Img_Player").Find("Back").gameObject.GetComponent<Animator>();
    Animator subSwordAnim = this.gameObject.transform.Find("Player").Find("Sword_sub").gameObject.GetComponent<Animator>();

    Dictionary<EPlayerAnimPartType, Animator> dic = new Dictionary<EPlayerAnimPartType, Animator>();

    dic.Add(EPlayerAnimPartType.Sword, swordAnim);
    dic.Add(EPlayerAnimPartType.Body, bodyAnim);
    dic.Add(EPlayerAnimPartType.Helemt, helmetAnim);
    dic.Add(EPlayerAnimPartType.Back, backAnim);
    dic.Add(EPlayerAnimPartType.Sword_Sub, subSwordAnim);

    return dic;
}

    public void PlayAttackMotionRandomly()
    {

        EPlayerMotionType motionType;
        // Switches between two ranges of motion values. From any motion below Attack_1 it picks
        // Attack_1 or the value after it, because the int Random.Range excludes its upper bound.
        // From Attack_1 or higher it picks a value from Idle up to Attack_1 minus one.
        if (AnimController.CurMotionType < EPlayerMotionType.Attack_1)
        {
            int n = UnityEngine.Random.Range((int)EPlayerMotionType.Attack_1, (int)EPlayerMotionType.Attack_1 + 2);
             motionType = (EPlayerMotionType)n;
        }
        else
        {
            int n = UnityEngine.Random.Range((int)EPlayerMotionType.Idle, (int)EPlayerMotionType.Attack_1);
            motionType = (EPlayerMotionType)n;
        }

        
        // The choice is stored before playing, so the next call sees it and picks from the other
        // range; the effect is played for whichever motion was chosen.
        AnimController.CurMotionType = motionType;
        AnimController.PlayMotion(motionType);
        EffController.PlayAttackEffect(PosSwordLineEffectToPlay, motionType);
    }

    
}
