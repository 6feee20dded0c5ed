/*
 * Trades pieces between two helpers. The player picks an input helper with at least 100 pieces and
 * a different output helper. Each exchange removes 100 input pieces and sends 50 output pieces to
 * the reward list, for 50,000 exp plus a ruby fee. The first three exchanges cost no ruby, and
 * after that the fee grows by 100 per exchange, driven by the persisted exchange_count.
 * Exchange_Helper_Piece validates and starts a gauge animation; only when the gauge fills does
 * Give_Reward recheck, charge, pay out and clear both selections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelperExchange : MonoBehaviour
{
    public int input_piece;
    public int output_piece;
    public Helper input_helper;
    public Helper output_helper;
    public Helper current_helper { get; set; }
    public Button btn_input;
    public Button btn_output;
    public Text txt_input_piece;
    public Text txt_output_piece; // 교환 중에 innout_piece가 변하기 때문에 Text가 필요하다.
    public Text txt_input_change;
    public Text txt_output_change;
    public Image img_cost_type;
    public Text txt_cost;
    public Text txt_exchange_count;
    public Image output_gauge;

    Sprite empty_img;

    int cost_origin;
    int increase_cost;
    int exp_cost;
    int free_exchange_cutline;
    int current_cost;

    string input;
    string output;
    string free_exchange;

    
    [SerializeField] int _exchange_count;
    public int exchange_count
    {
        get { return _exchange_count; }
        set
        {
            // Clamped to 0..999 and saved, and every set redraws the free-exchange label. The
            // setter does not call Count_Cost, so callers that change the count call it
            // themselves.
            _exchange_count = Mathf.Clamp(value, 0, 999);
            PlayerPrefs.SetInt(exchange_count_savename, _exchange_count);
            Refresh_Exchange_Count();
        }
    }
    public string exchange_count_savename;

    GameManager gm;

    private void Refresh_Exchange_Count()
    {
        // Shows the free exchanges left: with cutline 3 and count 1 it reads 2 / 3, and from count
        // 3 on it stays at 0 / 3.
        if(exchange_count < free_exchange_cutline)
        {
            txt_exchange_count.text = $"{free_exchange} <color=#FFB300FF>{free_exchange_cutline - exchange_count} / {free_exchange_cutline}</color>";
        }
        else
        {
            txt_exchange_count.text = $"{free_exchange} <color=#FFB300FF>{0} / {free_exchange_cutline}</color>";
        }
    }

    private void Awake()
    {
        gm = GameManager.instance;
        // Setting must run first, because the refresh inside Load reads the cutline and the
        // localized label.
        Setting();
        Load();
    }

    private void Setting()
    {
        input_piece = 100;
        output_piece = 50;
        cost_origin = 100;
        increase_cost = 100;
        exp_cost = 50000;
        free_exchange_cutline = 3;

        gm.Language_Changer(gm.ep.ld_helper, 22, ref input);
        gm.Language_Changer(gm.ep.ld_helper, 23, ref output);
        gm.Language_Changer(gm.ep.ld_helper, 24, ref free_exchange);

        txt_input_change.text = input;
        txt_output_change.text = output;
        empty_img = Resources.Load<Sprite>("UI/Btn_1x1");
    }

    private void Load()
    {
        // Loads straight into the backing field, bypassing the property, so nothing is saved or
        // refreshed there; the two calls after it update the cost and the label.
        gm.Load_Int_v2(ref exchange_count_savename, ref _exchange_count, 0);
        Count_Cost();
        Refresh_Exchange_Count();
    }

    public void Open_Select_Input_Piece()
    {
        Active_Helper_Select(Select_Input_Piece);
    }

    public void Open_Select_Output_Piece()
    {
        Active_Helper_Select(Select_Output_Piece);
    }

    public void Select_Input_Piece()
    {
        // Reads current_helper, which must already hold the helper picked in the selection window.
        // That helper needs at least input_piece pieces and must differ from the output choice.
        if(current_helper.piece >= input_piece)
        {
            if(current_helper != output_helper)
            {
                input_helper = current_helper;
                win_helper_select.SetActive(false);
                // Removes the escape handler added when the selection window opened, since the
                // window is closed here directly.
                EscapeKeyHandler.instance.RemoveLastEscDel();
                btn_input.image.sprite = input_helper.img_piece;
                txt_input_piece.text = $"x{input_helper.piece:N0}";
                txt_input_change.text = $"-{input_piece:N0}";
            }
            else
            {
                Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 154));
            }
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_metarial);
        }
    }

    public void Select_Output_Piece()
    {
        if(current_helper.piece > 0) // 50 이상이 될 시 200% 돌파가 가능함으로 1이상으로 해야 문제 없이 진행됨.
        {
            if (current_helper != input_helper)
            {
                output_helper = current_helper;
                win_helper_select.SetActive(false);
                EscapeKeyHandler.instance.RemoveLastEscDel();
                btn_output.image.sprite = output_helper.img_piece;
                txt_output_piece.text = $"x{output_helper.piece:N0}";
                txt_output_change.text = $"+{output_piece:N0}";
            }
            else
            {
                Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 154));
            }
        }
        else
        {
            Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 155));
        }
    }

    public void Exchange_Helper_Piece()
    {
        if(input_helper != null)
        {
            if(output_helper != null)
            {
                if (gm.exp >= exp_cost)
                {
                    if(gm.ruby >= current_cost)
                    {
                        // The exchanging flag stops a second tap from starting another gauge while
                        // one runs; it is cleared when the gauge completes.
                        if (!exchanging)
                        {
                            StartCoroutine(Cor_Output_Gauge());
                            gm.Play_SoundEff("click");
                            exchanging = true;
                        }
                    }
                    else
                    {
                        Manager.Messaging(gm.lm.not_enough_ruby);
                    }
                }
                else
                {
                    Manager.Messaging(gm.lm.not_enough_metarial);
                }
            }
            else
            {
                // A missing selection only sets the shake duration on that slot's button, with no
                // message.
                btn_output.GetComponent<Shake_v2>().runtime_origin = 0.3f;
            }
        }
        else
        {
            btn_input.GetComponent<Shake_v2>().runtime_origin = 0.3f;
        }
    }

    bool exchanging = false;

    IEnumerator Cor_Output_Gauge()
    {
        // The wait is scaled by gm.time_mult. Each step starts a new coroutine instead of looping,
        // and the payout runs on the step that brings the fill to 1.
        yield return new WaitForSeconds(0.025f * gm.time_mult); // 25ms 마다 게이지 0.1씩 증가. 0.25초 소요.
        
        output_gauge.fillAmount += 0.1f;

        if (output_gauge.fillAmount < 1f)
        {
            StartCoroutine(Cor_Output_Gauge());
        }
        else
        {
            Give_Reward(); // 보상 지급.
            output_gauge.fillAmount = 0;
            gm.mm.Active_Light_Pop(btn_output.transform.position, 2f);
            // Cleared even when Give_Reward declined to pay, so the player can try again.
            exchanging = false;
        }
    }

    private void Give_Reward()
    {
        // Rechecks the selections and funds, because they may have changed while the gauge filled.
        // If any check fails, nothing is charged and both selections stay.
        if (input_helper != null && output_helper != null && gm.exp >= exp_cost && gm.ruby >= current_cost)
        {
            gm.exp -= exp_cost;
            gm.ruby -= current_cost;

            // Goes through the piece setter, so the result is clamped at 0 and saved.
            input_helper.piece -= input_piece; // 강화석 개수 차감.
            switch (output_helper.helper_mgr.helper_type)
            {
                case Helper_Type.melee:
                    gm.mm.Show_Get_Item_List(Resourse_Type.melee_helper, output_helper.num, output_piece);
                    break;
                case Helper_Type.range:
                    gm.mm.Show_Get_Item_List(Resourse_Type.range_helper, output_helper.num, output_piece);
                    break;
            }
            // The property setter saves the new count and redraws the label; Count_Cost then sets
            // the fee for the next exchange.
            exchange_count++; // 교환 횟수 증가.
            Count_Cost();
            Reset(); // input, output 새로고침.
        }
    }

    public void Reset()
    {
        btn_input.image.sprite = empty_img;
        btn_output.image.sprite = empty_img; // UI 설정 (기본 이미지로 변경)
        input_helper = null;
        output_helper = null; // 넣고 뺐으니 도구 정보 초기화
        txt_output_piece.text = null;
        txt_input_piece.text = null;
        txt_input_change.text = input;
        txt_output_change.text = output;
    }

    public void Count_Cost() // count가 변경될 때 실행하도록
    {
        if(exchange_count >= free_exchange_cutline)
        {
            // With origin 100, step 100 and cutline 3, count 3 costs 100 ruby and count 5 costs
            // 300.
            current_cost = cost_origin + (exchange_count - free_exchange_cutline) * increase_cost;
            img_cost_type.sprite = Resources.Load<Sprite>("Icon/ruby");
            txt_cost.text = $"{current_cost:N0}";
        }
        else
        {
            // Below the cutline the exchange is free, and the label shows the exchange text
            // instead of a price.
            current_cost = 0;
            img_cost_type.sprite = Resources.Load<Sprite>("Icon/loading_arrow");
            txt_cost.text = gm.lm.exchange;
        }
    }

    public GameObject win_helper_select;
    public Button[] btn_select_helper;
    public Text[] txt_melee_piece; // 1 ~ x
    public Text[] txt_range_piece; // 1 ~ x

    public void Active_Helper_Select(UnityEngine.Events.UnityAction action)
    {
        win_helper_select.SetActive(true);
        OnEsc select = new OnEsc();
        select.AddListener(() =>
        {
            win_helper_select.SetActive(false);
        });
        EscapeKeyHandler.instance.AddEscDelgate(select);

        // Every select button is pointed at the given action, replacing the old one, so the same
        // buttons serve both the input and output choice.
        for (int i = 0; i < btn_select_helper.Length; i++) // 버튼 이벤트 추가.
        {
            btn_select_helper[i].onClick.RemoveAllListeners();
            btn_select_helper[i].onClick.AddListener(action);
        }

        for(int i=0; i<txt_melee_piece.Length; i++)
        {
            // Text index i shows helper index i + 1, so helper index 0 is never listed.
            txt_melee_piece[i].text = $"x{gm.melee_helper_mgr.helper[i + 1].piece:N0}"; // Melee 헬퍼 강화석 개수 표기
        }
        for (int i = 0; i < txt_range_piece.Length; i++)
        {
            txt_range_piece[i].text = $"x{gm.range_helper_mgr.helper[i + 1].piece:N0}"; // Range 헬퍼 강화석 개수 표기
        }
    }
    
}
