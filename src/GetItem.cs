/*
 * Restores the object's local position, captured in Awake, whenever it is disabled, so each
 * reactivation starts from that position.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetItem : MonoBehaviour
{
    Vector3 position_origin;

    private void Awake()
    {
        position_origin = transform.localPosition;
    }

    private void OnDisable()
    {
        transform.localPosition = position_origin;
    }
}
