/*
 * Sends the player to the town by stopping them, saving game type 9 under gm.gt_savename and
 * calling gm.GoToMain.
 */
using UnityEngine;

public class TownManager : MonoBehaviour
{
    public static TownManager instance;
    private GameManager gm
    {
        get { return GameManager.instance; }
    }

    private void Awake()
    {
        instance = this;
    }

    public void GoToTown()
    {
        gm.player.ps = player_state.stop;
        PlayerPrefs.SetInt(gm.gt_savename, 9);
        gm.GoToMain();
    }
}
