/*
 * Dresses the scene for the current game type and recycles floor and wall tiles as the player
 * moves right. Load_Background picks a world folder name, camera color and background layers from
 * the spawn manager's game type, and turns on a weather effect for a few worlds. It also gives
 * every floor and wall tile a random sprite from that folder. Block_Move, called repeatedly, moves
 * the leftmost tile ahead of the frontmost one once the player is far enough past it.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour
{
    public SpriteRenderer img_far_bg;
    public SpriteRenderer imgMidBg;

    public GameObject[] floor_block;
    public GameObject last_block;
    public GameObject first_block;

    public GameObject[] wall;
    public GameObject last_wall;
    public GameObject first_wall;

    public GameObject color_filter;
    public GameObject eff_snow;
    public GameObject eff_ash;
    public GameObject eff_leaf;
    public GameObject eff_dust;

    /// <summary>
    /// Must be at least as long as floor_block, and the next field as long as wall, since Awake
    /// fills them by the same index.
    /// </summary>
    public Vector3[] floor_pos_origin;
    public Vector3[] wall_pos_origin;

    GameManager gm;

    public string current_world;

    /// <summary>
    /// Used for wall sprite picking: a is the roll, b the previous index and c the chosen one. b
    /// and c persist between calls, so no two consecutive walls share an index.
    /// </summary>
    int a;
    int b;
    int c;

    public int floorGap;

    private void Awake()
    {
        for (int i = 0; i < floor_block.Length; i++)
        {
            floor_pos_origin[i] = floor_block[i].transform.position;
        }

        for (int j = 0; j < wall.Length; j++)
        {
            wall_pos_origin[j] = wall[j].transform.position;
        }

        gm = GameManager.instance;

        gm.sm.Count_World();
        Load_Background();
    }

    private void Start()
    {
    }

    public void Load_Background()
    {
        color_filter.SetActive(false);
        eff_snow.SetActive(false);
        eff_ash.SetActive(false);
        eff_leaf.SetActive(false);
        eff_dust.SetActive(false);
        
        
        // Raid and food_dungeon leave current_world unchanged, so their sprites come from the
        // previous world folder. Pvp skips SetBackGround and keeps the layers as they are.
        switch (gm.sm.gt)
        {
            case SpawnManager.game_type.field:
                current_world = gm.sm.world.ToString();
                gm.main_camera.backgroundColor = gm.sm.world_color[gm.sm.world];
                SetBackGround(true);
                break;
            case SpawnManager.game_type.rift:
                current_world = "rift";
                gm.main_camera.backgroundColor = gm.sm.rift_color;
                SetBackGround(true);
                break;
            case SpawnManager.game_type.rp_dungeon:
                current_world = "rp_dun";
                SetBackGround(true);
                break;
            case SpawnManager.game_type.pvp:
                // World 8 enables the snow effect in the next switch, so pvp shows snow.
                current_world = "8";
                break;
            case SpawnManager.game_type.bounty_hunt:
                current_world = PlayerPrefs.GetInt(gm.bhm.current_lv_savename) + "";
                // The stored bounty level picks the world, and a missing key reads as 0.
                gm.main_camera.backgroundColor = gm.sm.world_color[int.Parse(current_world)];
                SetBackGround(true);
                break;
            case SpawnManager.game_type.raid:
                break;
            case SpawnManager.game_type.jewel_dungeon:
                current_world = "jd_dun";
                gm.main_camera.backgroundColor = gm.sm.rift_color;
                SetBackGround(true);
                break;
            case SpawnManager.game_type.pet_dungeon:
                current_world = "pet_dun_" + gm.pet_dun.current_dungeon;
                gm.main_camera.backgroundColor = gm.sm.rift_color;
                SetBackGround(true);
                break;
            case SpawnManager.game_type.food_dungeon:
                gm.main_camera.backgroundColor = gm.sm.world_color[gm.sm.world];
                SetBackGround(true);
                break;
            case SpawnManager.game_type.tower:
                current_world = "tower";
                SetBackGround(false, true);
                eff_dust.SetActive(true);
                break;
        }

        switch (current_world)
        {
            case "0":
                eff_leaf.SetActive(true);
                break;
            case "8":
                eff_snow.SetActive(true);
                break;
            case "7":
                eff_ash.SetActive(true);
                break;
            case "12":
                color_filter.SetActive(true);
                break;
        }

        img_far_bg.sprite = Resources.Load<Sprite>("BackGround/world_" + current_world + "/BackGround_Far");

        //바닥
        for (int i = 0; i < floor_block.Length; i++)
        {
            // Range with int bounds excludes the upper one, so floors use Floor_0 to Floor_2. This
            // local a shadows the field a.
            int a = UnityEngine.Random.Range(0, 3);
            string floor_bg_path = "BackGround/world_" + current_world + "/Floor_" + a;
            floor_block[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(floor_bg_path);
        }

        for (int i = 0; i < wall.Length; i++)
        {
            a = UnityEngine.Random.Range(0, 4);

            // Rerolls until the index differs from the previous wall. With b = 2, a roll of 2
            // repeats, and a roll of 1 sets c and b to 1.
            while (a == b)
            {
                a = UnityEngine.Random.Range(0, 4);
            }

            if (a != b)
                c = a;

            b = c;

            string wall_bg_path = "BackGround/world_" + current_world + "/Wall_" + c;
            wall[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(wall_bg_path);
        }
    }

    public void Block_Move()
    {
        switch (gm.sm.gt)
        {
            case SpawnManager.game_type.field:
                current_world = gm.sm.world.ToString();
                break;
            case SpawnManager.game_type.rift:
                current_world = "rift";
                break;
        }


        // last_block is the leftmost floor tile. Once the player is more than floorGap past it, it
        // jumps 3 units ahead of first_block, the frontmost tile, and becomes the new frontmost.
        if (Player.instace.transform.position.x - last_block.transform.position.x > floorGap)
        {
            last_block.transform.position = new Vector3(first_block.transform.position.x + 3, last_block.transform.position.y, last_block.transform.position.z);
            int a = UnityEngine.Random.Range(0, 3);
            string floor_bg_path = "BackGround/world_" + current_world + "/Floor_" + a;
            last_block.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(floor_bg_path);
            first_block = last_block;
        }

        // Rescans for the leftmost tile, which after the jump is the next tile along.
        for (int i = 0; i < floor_block.Length; i++)
        {
            if (floor_block[i].transform.position.x < last_block.transform.position.x)
                last_block = floor_block[i];
        }

        // Walls follow the same rule with a gap of 24 and a spacing of 8. With the player at x 30
        // and the leftmost wall at x 5, 25 > 24, so that wall moves to the front wall's x + 8.
        if (Player.instace.transform.position.x - last_wall.transform.position.x > 24)
        {
            last_wall.transform.position = new Vector3(first_wall.transform.position.x + 8, last_wall.transform.position.y, last_wall.transform.position.z);
            a = UnityEngine.Random.Range(0, 4);

            while (a == b)
            {
                a = UnityEngine.Random.Range(0, 4);
            }

            if (a != b)
                c = a;

            b = c;

            string wall_bg_path = "BackGround/world_" + current_world + "/Wall_" + c;
            last_wall.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(wall_bg_path);
            first_wall = last_wall;
        }

        for (int i = 0; i < wall.Length; i++)
        {
            if (wall[i].transform.position.x < last_wall.transform.position.x)
                last_wall = wall[i];
        }
    }


    /// <summary>
    /// Acts on the wall array of GameManager's bm, which is not necessarily this instance.
    /// </summary>
    public void Enable_Bg_Wall()
    {
        foreach(GameObject currentWall in GameManager.instance.bm.wall)
        {
            currentWall.SetActive(true);
        }
    }

    public void Disable_Bg_Wall()
    {
        foreach (GameObject currentWall in GameManager.instance.bm.wall)
        {
            currentWall.SetActive(false);
        }
    }

    public void MoveMidBackGround()
    {
        // Gives a parallax effect: the layer moves at one seventh of the player's pp.x. For
        // example, pp.x 70 puts it at x 9 - 10 = -1.
        imgMidBg.transform.localPosition = new Vector3(9 - Player.instace.pp.x / 7.0f, 0.58f);
    }

    public void SetBackGround(bool far, bool mid = false)
    {
        if(far)
        {
            img_far_bg.gameObject.SetActive(true);
        }
        else
        {
            img_far_bg.gameObject.SetActive(false);
        }

        if(mid)
        {
            imgMidBg.gameObject.SetActive(true);
            // Showing the mid layer resets it to the position MoveMidBackGround gives at pp.x 0.
            imgMidBg.transform.localPosition = new Vector3(9, 0.58f);
        }
        else
        {
            imgMidBg.gameObject.SetActive(false);
        }
    }

}
