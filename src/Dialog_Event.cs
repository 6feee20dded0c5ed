/*
 * Serializable wrapper holding an ordered array of Dialog_Character lines for an event.
 */
using UnityEngine;
using System;

[Serializable]
public class Dialog_Event 
{
    public Dialog_Character[] dialog;
}
