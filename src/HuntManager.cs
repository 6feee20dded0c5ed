/*
 * An empty MonoBehaviour with only a parameterless constructor.
 */
using Keiwando.BigInteger;
using UnityEngine;

public class HuntManager : MonoBehaviour
{
    public HuntManager()
    {
    }
}
