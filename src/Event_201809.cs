/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System;
using Keiwando.BigInteger;

public class Event_201809 : MonoBehaviour
{
}
