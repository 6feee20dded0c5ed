using UnityEngine;

/// <summary>
/// Turns a monster kind into its look and name: the animator gets the kind's controller, and the
/// monster that owns the animator takes the kind and its name from the mob_name sheet.
/// </summary>
public class MobData : MonoBehaviour
{
    public string current_mob_name;

    public void Chance_Mob_Data(mob_list kind, Animator ani)
    {
        ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Monster/animator_" + kind);
        Get_Mob_Name(kind);

        Monster mob = ani.GetComponentInParent<Monster>();
        if (mob != null)
        {
            mob.kind = kind;
            mob.mob_name = current_mob_name;
        }
    }

    /// <summary>
    /// The kind's value is its row in the mob_name sheet.
    /// </summary>
    public void Get_Mob_Name(mob_list kind)
    {
        current_mob_name = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_mob_name, (int)kind);
    }
}
