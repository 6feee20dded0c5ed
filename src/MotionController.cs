/*
 * Fires the same animation trigger on all of a player's animators at once. The constructor first
 * checks that each value of EPlayerAnimPartType has an animator and throws otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MotionController
{
    public EPlayerMotionType CurMotionType;
    private Dictionary<EPlayerAnimPartType, Animator> Anims;

    public MotionController(Dictionary<EPlayerAnimPartType, Animator> anims)
    {
        Anims = anims;
        if (!IsEveryAnimPartEnrolled())
        {
            throw new Exception("Not Every Type Of Anim Enrolled to Motion Controller. Check Your Code. ");
        }
    }
    
    public void PlayMotion(EPlayerMotionType motionType)
    {
        // The enum name is used as the trigger name, so each Animator needs a trigger parameter
        // spelled exactly like the motion.
        string triggerStr = motionType.ToString();
        Anims[EPlayerAnimPartType.Body].SetTrigger(triggerStr);
        Anims[EPlayerAnimPartType.Helemt].SetTrigger(triggerStr);
        Anims[EPlayerAnimPartType.Back].SetTrigger(triggerStr);
        Anims[EPlayerAnimPartType.Sword].SetTrigger(triggerStr);
        // The secondary sword is triggered only while its own GameObject is active.
        if(Anims[EPlayerAnimPartType.Sword_Sub].gameObject.activeSelf)
        {
            Anims[EPlayerAnimPartType.Sword_Sub].SetTrigger(triggerStr);
        }
    }

    private bool IsEveryAnimPartEnrolled()
    {
        foreach (EPlayerAnimPartType type in System.Enum.GetValues(typeof(EPlayerAnimPartType)))
        {
            if (!Anims.ContainsKey(type))
            {
                
                Debug.LogError("On " + type.ToString());
                return false;
            }
        }
        return true;
    }
}
