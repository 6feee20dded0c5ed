/*
 * Turns its GameObject off off_time seconds of unscaled real time after each enable, first
 * removing the escape handler's last entry when Stacked is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectTimer : MonoBehaviour
{
    public float off_time;
    public bool Stacked;

    private void OnEnable()
    {
        // Restarts the countdown on every enable.
        StopAllCoroutines();
        StartCoroutine(Cor_Timer());
    }

    IEnumerator Cor_Timer()
    {
        yield return new WaitForSecondsRealtime(off_time);

        if (gameObject.activeSelf)
        {
            if (Stacked)
            {
                EscapeKeyHandler.instance.RemoveLastEscDel();
            }

            gameObject.SetActive(false);
        }
    }
}
