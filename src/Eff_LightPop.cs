using UnityEngine;

/// <summary>
/// Restores the scale captured in Awake each time the object is disabled.
/// </summary>
public class Eff_LightPop : MonoBehaviour {

    Vector3 size;
    private void Awake()
    {
        size = transform.localScale;
    }

    void OnDisable()
    {
        gameObject.transform.localScale = size;
    }
}
