/*
 * An empty Unity component with no fields or methods.
 */
using UnityEngine;


public class StatCalculationSpeedTester : MonoBehaviour
{
}
