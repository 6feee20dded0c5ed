/*
 * Runs a four-digit human check. A caller picks a type and opens the window, which shows a random
 * code as tilted digits and a shuffled twelve-button keypad. Each key press goes through
 * Select_Number, and the fourth digit triggers Get_Reward. A correct code pays rubies or runs a
 * rebirth, depending on the type. Wrong codes count as failures, and five in a row bring a new
 * puzzle. A coroutine times each attempt and saves a running average of clear times to
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BotChecker : MonoBehaviour
{
    /// <summary>
    /// Chooses the guide text and the reward branch. It is set to none after a correct answer.
    /// </summary>
    public BotCheckerType bt;

    /// <summary>
    /// Ruby amounts paid per type, assigned in Awake.
    /// </summary>
    int rebirth_reward, ruby_fly_reward, mail_reward;

    int answer;
    int current_answer;
    public GameObject win_bot_checker;
    public GameObject btn_close;
    public Button btn_get_reward;
    public Text txt_answer;
    public Text txt_guide_info;
    public Text[] txt_answer_num;
    public GameObject[] btn_num_key;
    public Image img_stick;
    int current_num;
    string str_answer;
    string str_current_answer;
    /// <summary>
    /// PlayerPrefs keys for the saved counters and the average clear time, set from outside this
    /// class.
    /// </summary>
    public string clear_count_savename;
    public string clear_speed_savename;
    public string fail_count_savename;
    public int clear_count;
    public float clear_speed;
    [SerializeField]
    int _fail_count;
    /// <summary>
    /// Clamps every assignment to 0..999999999, so repeated increments stop at the cap instead of
    /// wrapping.
    /// </summary>
    public int fail_count
    {
        get { return _fail_count; }
        set {
            _fail_count = Mathf.Clamp(value, 0, 999999999);
        }
    }
    public int current_fail_count;
    GameManager gm;

    /// <summary>
    /// Loads the saved clear and fail counts into their fields by reference. It also makes sure the
    /// clear-speed key exists before it is read, so a first run starts from 0.
    /// </summary>
    void Awake()
    {
        gm = GameManager.instance;
        rebirth_reward = 5;
        ruby_fly_reward = 15;
        mail_reward = 10;
        // A fraction of the highest stage: the rebirth bonus needs the current level to reach at
        // least 90 percent of it.
        extraRewardCutLine = 0.9f;
        gm.Load_Int_v2(ref clear_count_savename, ref clear_count);
        gm.Load_Int_v2(ref fail_count_savename, ref _fail_count);

        if ( !PlayerPrefs.HasKey(clear_speed_savename) )
        {
            PlayerPrefs.SetFloat(clear_speed_savename, 0);
        }
        clear_speed = PlayerPrefs.GetFloat(clear_speed_savename);
    }

    /// <summary>
    /// Builds a new puzzle before showing the window. The escape delegate is pushed only when the
    /// window was hidden, so reopening an open window does not stack delegates. Get_Reward pops one
    /// on success. The attempt timer restarts at zero.
    /// </summary>
    public void Open_BotChecker( BotCheckerType type )
    {
        bt = type;
        Setting();
        if( !win_bot_checker.activeSelf)
        {
            OnEsc delegate_bot_checker = new OnEsc ();
            delegate_bot_checker.AddListener (() => {
                win_bot_checker.SetActive (false);
            });
            EscapeKeyHandler.instance.AddEscDelgate (delegate_bot_checker);
        }
        win_bot_checker.SetActive(true);
        current_clear_speed = 0;
        StartCoroutine(Cor_Clear_Speed_Checker());
    }

    public void Setting()
    {
        str_current_answer = null;
        txt_answer.text = null;

        // Escape is disabled while the puzzle is up. Only the rebirth type turns it back on and
        // shows the close button below, so the other types can be left only by answering.
        EscapeKeyHandler.instance.isOn = false;

        btn_close.SetActive(false);

        //정답 랜덤 추출
        answer = Random.Range(1000, 9999);

        //문자열로 변환
        str_answer = answer.ToString();
        
        // Random.Range with ints excludes the upper bound, so the answer is 1000..9998 and always
        // has four digits. txt_answer_num therefore needs at least four entries.
        for(int i = 0; i < str_answer.Length; i++)
        {
            //타겟 문자열 랜덤한 숫자 글자로 변경
            txt_answer_num[i].text = str_answer.Substring(i,1);

            //랜덤한 각도로 회전시키기
            float rotation_X = Random.Range(-30, 30);
            float rotation_Y = Random.Range(-50, 50);
            float rotation_Z = Random.Range(-35, 35);
            // The int overloads give whole-degree tilts, for example X in -30..29, which makes the
            // digits harder to read automatically.
            txt_answer_num[i].rectTransform.eulerAngles = new Vector3(rotation_X, rotation_Y, rotation_Z);
        }
        img_stick.rectTransform.eulerAngles = new Vector3(0,0,Random.Range(-10,10));

        // Fresh arrays each time, so the used-slot flags from the previous shuffle do not carry
        // over.
        ran_keypad_have = new bool[12];
        ran_keypad = new int[12];
        //키패드 위치 셔플
        for (int i = 0; i < ran_keypad.Length; i++)
        {
            // Redraws until an unused slot turns up, which yields a permutation of twelve
            // positions. btn_num_key and keypad_pos both need at least twelve entries.
            ran_keypad_num = Random.Range(0, ran_keypad.Length);
            while(ran_keypad_have[ran_keypad_num])
            {
                ran_keypad_num = Random.Range(0, ran_keypad.Length);
            }
            ran_keypad[i] = ran_keypad_num;
            btn_num_key[i].transform.localPosition 
            = keypad_pos[ran_keypad_num];
            ran_keypad_have[ran_keypad_num] = true;
        }

        // Resets the count of digits typed, which Select_Number caps at four.
        current_num = 0;

        switch (bt)
        {
            case BotCheckerType.rebirth:
            btn_close.SetActive(true);
            txt_guide_info.text = gm.lm.npc_bot_checker_rebirth;
            EscapeKeyHandler.instance.isOn = true;
            break;

            case BotCheckerType.ruby_fly:
            txt_guide_info.text = gm.lm.npc_bot_checker_ruby_fly;
            break;

            case BotCheckerType.mail:
            txt_guide_info.text = gm.lm.npc_bot_checker_ruby_fly;
            break;
        }
        // Failures are counted per puzzle, separately from the saved lifetime fail_count.
        current_fail_count = 0;
    }
    int ran_keypad_num;
    bool[] ran_keypad_have = new bool[12];
    int[] ran_keypad = new int[12];
    public Vector3[] keypad_pos;

    /// <summary>
    /// Set by the pressed key before it calls Select_Number.
    /// </summary>
    public int select_num { get; set; }
    /// <summary>
    /// Appends the digit as text and shows it. Once four digits are in, it checks the answer; later
    /// presses add nothing.
    /// </summary>
    public void Select_Number()
    {
        if( current_num < 4 )
        {
            str_current_answer = str_current_answer + select_num;
            txt_answer.text = str_current_answer;
            current_num++;

            gm.Play_SoundEff("select");
        }

        //답안지 체크
        if( current_num == 4 )
        {
            Get_Reward();
        }
    }

    /// <summary>
    /// Compares strings, so for answer 4721 only the typed sequence "4721" matches.
    /// </summary>
    public void Get_Reward()
    {
        if( str_answer == str_current_answer )
        {
            //보상 제공
            win_bot_checker.SetActive(false);

            // Removes the escape delegate pushed in Open_BotChecker and restores escape handling.
            EscapeKeyHandler.instance.RemoveLastEscDel();
            EscapeKeyHandler.instance.isOn = true;

            switch (bt)
            {
                case BotCheckerType.rebirth:
                    // For example, with highest_lv 300 the bonus needs monster_lv of at least 270.
                    // The rebirth itself runs either way.
                    if( gm.sm.monster_lv >= gm.sm.highest_lv*extraRewardCutLine )
                    {
                        gm.ruby += rebirth_reward;
                        gm.mm.Get_Message(0, "Icon/ruby", "+" + rebirth_reward);
                        gm.Play_SoundEff("Cash");
                    }
                    gm.rebirth_mgr.Do_Rebirth();
                    break;

                case BotCheckerType.ruby_fly:
                    gm.ruby += ruby_fly_reward;
                    gm.mm.Get_Message(0, "Icon/ruby", "+" + ruby_fly_reward);
                    gm.Play_SoundEff("Cash");
                    break;
                    
                case BotCheckerType.mail:
                    gm.ruby += mail_reward;
                    gm.mm.Get_Message(0, "Icon/ruby", "+" + mail_reward);
                    gm.Play_SoundEff("Cash");
                    break;
            }

            //답안지 초기화
            str_current_answer = null;
            txt_answer.text = str_current_answer;

            // The success count is saved at once, and the timing coroutine also reads it when it
            // averages.
            clear_count++;
            PlayerPrefs.SetInt(clear_count_savename, clear_count);

            // Clearing the type makes a repeated Get_Reward call match no reward case.
            bt = BotCheckerType.none;

            
        }
        else
        {
            //초기화
            current_num = 0;
            // Clears the typed digits so the same puzzle can be tried again.
            str_current_answer = null;
            txt_answer.text = str_current_answer;

            fail_count++;
            PlayerPrefs.SetInt(fail_count_savename, fail_count);
            current_fail_count++;
            // The fifth wrong answer on one puzzle regenerates the code and keypad layout. Setting
            // also zeroes current_fail_count.
            if(current_fail_count >= 5)
            {
                Setting();
            }
        }
    }

    /// <summary>
    /// Seconds elapsed in the current attempt, counted in 0.1 steps by the coroutine.
    /// </summary>
    float current_clear_speed;
    /// <summary>
    /// Set by Close so the coroutine skips recording the attempt. The coroutine clears it
    /// afterwards.
    /// </summary>
    bool give_up;

    public float extraRewardCutLine;

    /// <summary>
    /// Restarts itself every 0.1 seconds while the window is active. Once the window closes, it
    /// folds the elapsed time into the average, unless the attempt was given up. With a stored 6.0
    /// and a current 4.0, the new average is 5.0, so the latest attempt always weighs half.
    /// </summary>
    IEnumerator Cor_Clear_Speed_Checker()
    {
        yield return new WaitForSeconds(0.1f);
        current_clear_speed += 0.1f;
        if( win_bot_checker.activeSelf )
        {
            StartCoroutine(Cor_Clear_Speed_Checker());
        }
        else
        {
            if( !give_up )
            {
                if( clear_count > 0 )
                {
                    clear_speed = ( clear_speed + current_clear_speed ) / 2;
                }
                else
                {
                    clear_speed = current_clear_speed;
                }
                PlayerPrefs.SetFloat(clear_speed_savename, clear_speed);
            }
            give_up = false;
        }
    }
    
    /// <summary>
    /// Marks the attempt as abandoned for the timing coroutine. It does not hide the window itself.
    /// </summary>
    public void Close()
    {
        give_up = true;
    }
}
