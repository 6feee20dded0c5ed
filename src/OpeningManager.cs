/*
 * Plays an opening comic page by page, showing each page's cuts one at a time, then stores a
 * default player name and loads the main scene. Next_Page decides whether to move to the next
 * page, and Refresh_Page then increments current_cut and shows that cut. Outside page 6, cut i
 * goes into slot i, so such pages need no more cuts than img_cartoon has slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OpeningManager : MonoBehaviour
{

    public GameObject obj_ask_name;
    public Image[] img_cartoon;
    private TouchScreenKeyboard kb;


    public Cartoon[] opening;


    [Header("Data Control")]
    public int current_page;
    public int current_cut;

    private void Start()
    {
        Refresh_Page();
    }

    // 페이지 넘기기
    public void Next_Page()
    {
        // 만약 페이지 마지막이면 이름을 정하고 메인으로 넘어감
        if (current_page > opening.Length - 1)
        {
            img_cartoon[0].gameObject.SetActive(false);
            img_cartoon[1].gameObject.SetActive(false);

            Select_Name();
        }
        else
        {

            // Example: on a 3-cut page current_cut is 3 after the third cut, so this hides every
            // slot, moves to the next page and resets current_cut to 0. Refresh_Page then raises
            // it to 1 and shows cut 0 in slot 0.
            if (current_cut >= opening[current_page].cut.Length)
            {
                for (int i = 0; i < img_cartoon.Length; i++)
                {
                    img_cartoon[i].gameObject.SetActive(false);
                }
                current_page++;
                current_cut = 0;
            }

            Refresh_Page();
        }
    }

    // 페이지 갱신
    private void Refresh_Page()
    {
        current_cut++;

        // Page 6 shows every cut in slot 0, and turning the slot off and on again re-runs its
        // OnEnable callbacks. Reaching page 7 ends the opening.
        if (current_page == 6)
        {
            img_cartoon[0].gameObject.SetActive(false);

            img_cartoon[0].gameObject.SetActive(true);
            img_cartoon[0].sprite = opening[current_page].cut[current_cut - 1];

        }
        else if (current_page == 7)
        {
            img_cartoon[0].gameObject.SetActive(false);
            img_cartoon[1].gameObject.SetActive(false);
            Select_Name();
        }
        else
        {
            img_cartoon[current_cut - 1].gameObject.SetActive(true);
            img_cartoon[current_cut - 1].sprite = opening[current_page].cut[current_cut - 1];
        }
        
    }

    private void Select_Name()
    {
        PlayerPrefs.SetString("player_name", "나");

        LoadingSceneManager.LoadScene("main");
    }
}

[Serializable]
public class Cartoon
{
    public Sprite[] cut;
}
