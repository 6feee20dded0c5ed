/*
 * Enter_Pvp writes 2 under the GameManager's gt_savename PlayerPrefs key, then calls GoToMain.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvpManager : MonoBehaviour
{
    GameManager gm;
    private void Awake()
    {
        gm = GameManager.instance;
    }

    public void Enter_Pvp()
    {
        PlayerPrefs.SetInt(gm.gt_savename, 2);
        gm.GoToMain();
    }
}
