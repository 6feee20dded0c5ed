using UnityEngine;

/// <summary>
/// Achievements; the list itself is shown through GpgsManager.
/// </summary>
public class AchievementManager : MonoBehaviour
{
}
