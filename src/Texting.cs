/*
 * Types a string into a UI Text one character at a time, waiting delay seconds per step; starting
 * new text cancels any run still in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Texting : MonoBehaviour
{
    public string fullText;
    public Text txt_line;
    public float delay = 0.1f;
    public string currentText = string.Empty;

    public void Do_Texting(string current_txt)
    {
        StopAllCoroutines();
        fullText = current_txt;
        StartCoroutine(ShowText());
    }

    private IEnumerator ShowText()
    {
        // Runs to Length inclusive so the last step shows the whole string; an empty string gives
        // one empty step.
        for (int i = 0; i <= fullText.Length; i++)
        {
            currentText = fullText.Substring(0, i);
            txt_line.text = currentText;
            yield return new WaitForSeconds(delay);
        }
    }

    public void Stop_Texting()
    {
        StopAllCoroutines();
    }
}
