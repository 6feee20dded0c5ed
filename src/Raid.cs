/*
 * Sends the game into raid mode and sets up the raid monster. Go_To_Raid stores raid_gametype_num
 * under gm.gt_savename and calls gm.GoToMain. Refresh_Raid_Monster then reconfigures the shared
 * monster's animator, scale, name and health, enlarges the skill effects and locks the player into
 * battle state.
 */
using UnityEngine;

public class Raid : MonoBehaviour
{
    public int raid_gametype_num;
    public GameObject obj_raid_background;
    public GameObject[] skill_effect;

    private GameManager gm;
    private SpawnManager sm;

    private void Awake()
    {
        gm = GameManager.instance;
        sm = gm.sm;        
        // Overrides any inspector value, so the raid game type is always 5.
        raid_gametype_num = 5;
    }

    private void Setting()
    {
    }

    public void Go_To_Raid() // 레이드 버튼을 눌렀을 때 게임오브젝트 재설정이 되는 시기.
    {
        PlayerPrefs.SetInt(gm.gt_savename, raid_gametype_num); // 레이드 겜타입을 PlayerPrefs에 저장
        gm.GoToMain(); // 메인으로 돌아가면, 변경된 게임타입에 의해 게임오브젝트가 새로고침된다.
    }
    public void Refresh_Raid_Bg()
    {

    }

    public void Refresh_Raid_Monster()
    {
        sm.txt_killcount.text = null;
        sm.txt_stage.text = "멸망의 절벽";

        obj_raid_background.SetActive(true);

        gm.player.wait_mob.gameObject.SetActive(false);
        
 
        sm.mob.m_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Raid/animator_raid_mob");       
        sm.mob.img.transform.localScale = new Vector3(8.0f, 8.0f, 1f);

        sm.mob.txt_name.text = "레이드 드래곤";
        sm.mob.hp_origin = gm.nc.num_as;
        // The raid monster starts at full health.
        sm.mob.hp = sm.mob.hp_origin;

        for (int i = 0; i < skill_effect.Length; i++)
        {
            skill_effect[i].transform.localScale = new Vector3(2f, 2f, 1f);
        }

        Player.instace.ps = player_state.battle; // 상시 전투모드
    }
}
