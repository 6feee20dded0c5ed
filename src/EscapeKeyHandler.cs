using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Escape (the Android back key) closes the window opened last. Each window pushes its close
/// action when it opens; with no window open, Escape asks whether to quit.
/// </summary>
public class EscapeKeyHandler : MonoBehaviour
{
    public static EscapeKeyHandler instance;

    /// <summary>
    /// Off while a screen must not be left with Escape (sleep screen, bot check, rebirth).
    /// </summary>
    public bool isOn = true;

    /// <summary>
    /// Shared action for the windows opened from the default panel, such as the quit question.
    /// </summary>
    public OnEsc OnEscWhenDefaultPanelOpend = new OnEsc();

    List<OnEsc> esc_delegates = new List<OnEsc>();

    void Awake()
    {
        instance = this;
    }

    public void AddEscDelgate(OnEsc on_esc)
    {
        esc_delegates.Add(on_esc);
    }

    public void RemoveLastEscDel()
    {
        if (esc_delegates.Count > 0)
        {
            esc_delegates.RemoveAt(esc_delegates.Count - 1);
        }
    }

    void Update()
    {
        if (isOn && Input.GetKeyDown(KeyCode.Escape))
        {
            if (esc_delegates.Count > 0)
            {
                // Removed before it runs, so a close action may open another window.
                OnEsc on_esc = esc_delegates[esc_delegates.Count - 1];
                RemoveLastEscDel();
                on_esc.Invoke();
            }
            else
            {
                GameManager.instance.om.AskQuitGame();
            }
        }
    }
}
