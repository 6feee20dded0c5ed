/*
 * Steps through an opening by turning on one more cut object per page. Once the page index equals
 * the number of cuts, it stores a default player name and loads the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpeningManager_v2 : MonoBehaviour
{
    public GameObject[] cut;
    public bool[] page_reset;
    public int current_page;


    [Header("Text")]
    public string[] str_line;
    public Text[] txt_line;

    private void Awake()
    {
        Refresh();
    }
    
    public void NextPage()
    {
        current_page++;
        Refresh();
    }

    private void Refresh()
    {
        if(current_page == cut.Length)
        {
            Debug.Log("Cartoon Over");
            GoToMain();
        }
        else
        {
            // A flagged page hides all earlier cuts first, while an unflagged one layers over what
            // is showing; page_reset needs an entry for every cut.
            if (page_reset[current_page])
            {
                for (int i = 0; i < cut.Length; i++)
                {
                    cut[i].SetActive(false);
                }
            }

            cut[current_page].SetActive(true);
        }
    }

    private void GoToMain()
    {
        PlayerPrefs.SetString("player_name", "나");
        LoadingSceneManager.LoadScene("main");
    }
}
