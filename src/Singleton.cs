/*
 * Keeps the first Singleton as the static instance, destroys the GameObject of any later copy, and
 * marks the object to survive scene loads.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{

    #region Singleton
    public static Singleton instance = null;
    #endregion

    //Plain, and simple integer variable to test.
    public int hp;

    void Awake()
    {
        if (instance == null){
            instance = this;
        }
        else if (instance != this){
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
