/*
 * Declares a PerkManager subclass that adds no members of its own.
 */
using UnityEngine;

public class Perk_Global : PerkManager
{

}
