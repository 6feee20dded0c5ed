/*
 * Declares a PerkManager subclass that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perk_Empty : PerkManager
{
}
