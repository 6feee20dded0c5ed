/*
 * Drives a loading screen between scenes. A caller uses the static LoadScene(string) to record the
 * target in nextScene and switch to the scene named LoadingScene. When this component starts
 * there, it shows a random tip and a random monster animation. Its coroutine then loads the target
 * in the background and holds activation until the progress bar has been animated to full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingSceneManager : MonoBehaviour {

    public string[] monster_code; //몬스터 드로우

    public string[] tip;          //tip[] 명언 그래도 tip보면서 ai 빟는짓이 얼만지 기다리라는
    public Text txt_tip;
    public Text txt_warning;

    public Animator ani_monster;
    public static string nextScene; //정적할당변수

    [SerializeField]
    Image progressBar;

    string nextSceneName;

    void Start()
    {
        // With timeScale at zero, Time.deltaTime would stay zero and the bar's timer would never
        // grow.
        Time.timeScale = 1f;
    
        /*tip part*/string t = tip[Random.Range(0, tip.Length)];
        txt_tip.text = "TIP: " + t;

        // The int overload of Random.Range excludes its upper bound, so every index can be picked;
        // tip and monster_code each need at least one entry.
        ani_monster.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Monster/animator_" + monster_code[Random.Range(0, monster_code.Length)]);

        StartCoroutine(LoadScene());
    }

    public static void LoadScene(string sceneName)
    {
        nextScene = sceneName;
        SceneManager.LoadScene("LoadingScene");
    }

    IEnumerator LoadScene()
    {
        yield return null;
        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        /*Load*/op.allowSceneActivation = false;
        float timer = 0.0f;
        while (!op.isDone)
        {
            yield return null;
            timer += Time.deltaTime;
            // While activation is held, Unity reports progress only up to 0.9, so this branch is
            // the finished-loading case. The bar is lerped toward 1 with a growing timer, and once
            // the timer reaches 1 Mathf.Lerp returns exactly 1, which lets the scene activate.
            // Before that, the timer restarts whenever the bar catches up with the reported
            // progress.
            if (op.progress >= 0.9f)
            {
                /*값보간*/progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, 1f, timer);
                if (progressBar.fillAmount == 1.0f)
                    /*Load*/op.allowSceneActivation = true;
            }
            else
            {
                /*값보간*/progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, op.progress, timer);
                if (progressBar.fillAmount >= op.progress)
                {
                    timer = 0f;
                }
            }
        }
    }
}
