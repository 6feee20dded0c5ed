/*
 * Shakes a transform around the local position it had when the component was enabled, either until
 * the shake timer runs out or for as long as endless is set. Setting shake to a positive value
 * starts a timed shake, and Update counts it down each frame.
 */
using UnityEngine;

public class Shake : MonoBehaviour {
    public Transform camTransform;

    public bool endless;

    // How long the object should shake for.
    public float shake = 0f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    /// <summary>
    /// Multiplies the per-frame countdown, so 2 ends a shake in half the time.
    /// </summary>
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake() {
        if (camTransform == null) {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    /// <summary>
    /// The rest position is taken on enable, so moving the transform while this component is
    /// enabled is undone at the end of the shake.
    /// </summary>
    void OnEnable() {
        originalPos = camTransform.localPosition;
    }

    /// <summary>
    /// Each frame picks a new random offset within a sphere of radius shakeAmount. When the timer
    /// is not positive, the transform is placed back at rest every frame.
    /// </summary>
    void Update() {
        if (!endless)
        {
            if (shake > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
                camTransform.localPosition = originalPos;
            }
        }
        else
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
        }
    }
}
