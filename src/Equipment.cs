/*
 * Declares an empty Equipment type and a buff record holding duration, key and metadata.
 */
using JsonFx.Json;
using UnityEngine;
using UnityEngine.Purchasing;

public class Equipment
{
}


public class BuffAndNuff
{

    public float DurationTime;
    public string Key;
    public string MetaDataString;
}
