/*
 * Serializable record pairing a reward kind with an amount, both strings.
 */
using UnityEngine;

[System.Serializable]
public class DataTowerDungeonReward {    
    public string rewardKind;    
    public string rewardAmount;    
}
