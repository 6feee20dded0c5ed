/*
 * Plays one animation trigger on every part of the player model at once, so body, helmet, back and
 * sword stay in step. The second sword is animated only while its object is active. Its sorting
 * order is then set to 5 for the attack and soulatk triggers, and to 3 for default and any other
 * trigger.
 */
using UnityEngine;

public class AttackMotion
{
    public static void PlayAttackMotion(string trigger)
    {
        

        GameManager.instance.p_ani.SetTrigger(trigger);
        GameManager.instance.ani_helmet.SetTrigger(trigger);
        GameManager.instance.ani_back.SetTrigger(trigger);
        GameManager.instance.ani_sword_position.SetTrigger(trigger);

        // Checking activeSelf skips the sub-sword animator and its sorting order while the second
        // sword is hidden.
        if (GameManager.instance.ani_sword_sub_position.gameObject.activeSelf)
        {
            GameManager.instance.ani_sword_sub_position.SetTrigger(trigger);

            switch (trigger)
            {
                case "default":
                    //캐릭터보다 앞에 나오도록...
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 3;
                    break;
                // Order 5 draws the second sword above renderers with lower orders in the same
                // sorting layer during attacks.
                case "Attack_0":
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 5;
                    break;
                case "Attack_1":
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 5;
                    break;
                case "Attack_2":
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 5;
                    break;
                case "Attack_3":
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 5;
                    break;
                case "soulatk":
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 5;
                    break;
                default:
                    GameManager.instance.perkSuperMgr.perk_DuelBlade.imgSubSword.sortingOrder = 3;
                    break;
                    
            }
        }
    }
}
