/*
 * Repeats an action while the pointer stays over the object. Entering runs action at once, then
 * again after each 0.05 s wait (scaled by gm.time_mult) for as long as touch stays true. Leaving
 * clears touch and, when cloud_save is set, saves to the cloud.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Button_Over : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public UnityAction action;
    public bool touch;

    public bool cloud_save;

    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        touch = true;
        // Without an assigned action, entering only sets touch.
        if(action != null)
        {
            StartCoroutine(Cor_Action());
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        touch = false;

        if(cloud_save)
        {
            gm.cloud.SaveData();
        }
    }

    IEnumerator Cor_Action()
    {
        action();
        // At time_mult 2 with timeScale 2, this is 0.1 scaled seconds, which is still 0.05 real
        // seconds.
        yield return new WaitForSeconds(0.05f * gm.time_mult);
        if(touch)
        {
            StartCoroutine(Cor_Action());
        }
    }
}
