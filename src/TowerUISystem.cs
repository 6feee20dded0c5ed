using UnityEngine;

/// <summary>
/// The tower dungeon's view; entering the tower waits while it moves.
/// </summary>
public class TowerUISystem : MonoBehaviour
{
    public static TowerUISystem instance;

    public bool isMoving;

    void Awake()
    {
        instance = this;
    }
}
