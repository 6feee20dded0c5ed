/*
 * Shakes a transform in 0.05-step jolts started by assigning runtime_origin, and scales the wait
 * between jolts by GameManager's time_mult. The runtime_origin setter starts the Cor_Shake chain,
 * each coroutine starts the next while runtime stays positive, and OnDisable or the last step
 * resets both timers and restores the rest position.
 */
using UnityEngine;
using System.Collections;

public class Shake_v2 : MonoBehaviour
{
    public Transform camTransform;

    [SerializeField]
    private float _runtime_origin = 0f;
    /// <summary>
    /// Setting a positive value starts a shake only when none is running (runtime ≤ 0); during a
    /// shake the value is stored but the shake is not extended.
    /// </summary>
    public float runtime_origin{
        get {
            return _runtime_origin;
        }
        set {
            _runtime_origin = value;
            if(runtime_origin > 0f && runtime <= 0f){
                runtime = runtime_origin;
                if (Cor_Current_Shake != null)
                    StopCoroutine(Cor_Current_Shake);
                Cor_Current_Shake = Cor_Shake();
                StartCoroutine(Cor_Current_Shake);
            }
        }
    }

    // How long the object should shake for.
    public float runtime = 0f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void OnDisable(){
        if (runtime > 0f){
            if (Cor_Current_Shake != null)
                StopCoroutine(Cor_Current_Shake);
            runtime = 0f;
            // Zero does not pass the setter's positive check, so this only clears the stored
            // duration.
            runtime_origin = 0f;
            camTransform.localPosition = originalPos;
        }
    }

    IEnumerator Cor_Current_Shake;
    /// <summary>
    /// Each step moves once, waits, and subtracts a fixed 0.05 from runtime however long the wait
    /// was, so a duration of 0.5 gives about ten jolts.
    /// </summary>
    IEnumerator Cor_Shake() {
        camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
        yield return new WaitForSeconds(0.05f * GameManager.instance.time_mult);
        runtime -= 0.05f;
        if (runtime > 0f)
        {
            // The handle is replaced by the next step, so StopCoroutine in OnDisable and in the
            // setter always targets the step that is running.
            Cor_Current_Shake = Cor_Shake();
            StartCoroutine(Cor_Current_Shake);
        }
        else
        {
            runtime = 0f;
            runtime_origin = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
