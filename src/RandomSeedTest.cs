/*
 * Produces a repeatable number sequence by keeping UnityEngine.Random's state as JSON in
 * PlayerPrefs under "RanSeedState". The state is restored before each draw and saved after, so the
 * sequence continues across sessions.
 */
using UnityEngine;

public class RandomSeedTest : MonoBehaviour
{
    public int ranSeed;
    public int ranSeedCount;
    public int ranSeedResult;
    public bool stateClear;
    public bool repeat;

    private Random.State state;

    public static RandomSeedTest instance;

    private void Awake()
    {
        instance = this;
        Random.seed = ranSeed;
        // Seeds from ranSeed, but stores that state only if none is saved yet.
        if (!PlayerPrefs.HasKey("RanSeedState"))
        {
            state = Random.state;
            PlayerPrefs.SetString("RanSeedState", JsonUtility.ToJson(state));
        }
        state = JsonUtility.FromJson<Random.State>(PlayerPrefs.GetString("RanSeedState"));
    }
    public void CountRandomNumber()
    {
        Debug.Log(CurrentSeedNum());

        // Reseeds from ranSeed, restarting the sequence, then clears both flags.
        if (stateClear)
        {
            Random.seed = ranSeed;
            state = Random.state;
            PlayerPrefs.SetString("RanSeedState", JsonUtility.ToJson(state));
            stateClear = false;
            repeat = false;
        }
    }

    public int CurrentSeedNum()
    {
        state = JsonUtility.FromJson<Random.State>(PlayerPrefs.GetString("RanSeedState"));
        Random.state = state;

        // Integer Range excludes the maximum, giving 0..98; Random.state stays on this stream
        // afterwards.
        int ranNum = Random.Range(0, 99);

        state = Random.state;
        PlayerPrefs.SetString("RanSeedState", JsonUtility.ToJson(state));

        return ranNum;
    }
}
