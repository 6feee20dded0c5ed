using UnityEngine;

/// <summary>
/// quest_grade_0 to quest_grade_3 hold the reward for each grade, and reward_grade holds them in
/// that order.
/// </summary>
[System.Serializable]
public class Quest_Reward
{
    /// <summary>
    /// The reward per grade: min, avg, median, max (the four grade columns).
    /// </summary>
    public string[] reward_grade;

    /// <summary>
    /// Grade columns are numbered from 0 and kept as strings to allow large values.
    /// </summary>
    public string quest_grade_0;

    public string quest_grade_1;

    public string quest_grade_2;

    public string quest_grade_3;
}
