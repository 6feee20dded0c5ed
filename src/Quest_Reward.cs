using UnityEngine;

/// <summary>
/// reward_grade names the grade types, and quest_grade_0 to quest_grade_3 hold the reward for each
/// grade.
/// </summary>
[System.Serializable]
public class Quest_Reward
{
    /// <summary>
    /// 등급별 타입
    /// #min(최소값), avg(평균값), median(중간값),max(최대값)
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
