using UnityEngine;

/// <summary>
/// Gives a reproducible sequence per save key by persisting the Random.state after every draw.
/// </summary>
public class RandomSeedManager : MonoBehaviour
{
    private Random.State curRandomState;
    private Random.State NoSeedRandomState;

    public static RandomSeedManager instance; // Singleton

    private int randomNumberMin = 1000000;
    private int randomNumberMax = 9999999;

    private GameManager gm { get { return GameManager.instance; } }

    private void Awake()
    {
        instance = this;
        // Keeps the unseeded startup state so new seeds still vary between keys.
        NoSeedRandomState = Random.state;
    }

    /// <summary>
    /// Each call returns the next value in the key's sequence, from 1000000 to 9999998 since the
    /// upper bound is exclusive. It changes the global Random.state as a side effect.
    /// </summary>
    public int CurrentSeed(string savename) // 최초 이후의 시드값 출력시 사용 / 없다면 생성, 있다면 불러오기
    {
        if (!PlayerPrefs.HasKey(savename))
        {
            Random.state = NoSeedRandomState; // 원래의 난수결정 패턴을 불러옴

            int ran = Random.Range(randomNumberMin, randomNumberMax); // 시드값 결정
            NoSeedRandomState = Random.state;
            Random.seed = ran; // 시드값 설정
            curRandomState = Random.state; // 패턴 가져오기
            PlayerPrefs.SetString(savename, JsonUtility.ToJson(curRandomState)); // 패턴 저장
        }
        curRandomState = JsonUtility.FromJson<Random.State>(PlayerPrefs.GetString(savename)); // 패턴 불러오기
        Random.state = curRandomState; // 현재 난수 결정 패턴을 해당 패턴으로 변경                

        int ranNum = Random.Range(randomNumberMin, randomNumberMax); // 시드값 뽑기

        // The advanced state is saved back, so the next call continues the sequence instead of
        // repeating the value.
        curRandomState = Random.state; // 패턴 가져오기
        PlayerPrefs.SetString(savename, JsonUtility.ToJson(curRandomState)); // 패턴 저장

        return ranNum;
    }
}
