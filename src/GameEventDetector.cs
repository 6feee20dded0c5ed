/*
 * Keeps a lazily created global registry of callbacks, keyed first by GameEventType and then by a
 * caller-chosen string id, and calls every callback registered for a type when that event is
 * raised. Registering the same id twice for one type replaces the earlier callback, so an id can
 * be re-registered without piling up duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEventDetector
{
    private static GameEventDetector instance;
    
    /// <summary>
    /// An inner dictionary is created on the first Add for its type and stays in place, possibly
    /// empty, after Remove.
    /// </summary>
    Dictionary<GameEventType, Dictionary<string, OnGameEvent>> GameEventSet = new Dictionary<GameEventType, Dictionary<string, OnGameEvent>>();

    public static GameEventDetector Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameEventDetector();
            }

            return instance;
        }

    }

    public void Add(GameEventType eventType, string uniqueId, OnGameEvent eventSubscribingMethod)
    {
        if (GameEventSet.ContainsKey(eventType))
        {
            if (GameEventSet[eventType].ContainsKey(uniqueId))
            {
                GameEventSet[eventType][uniqueId] = eventSubscribingMethod; //있으면 갱신
            }
            else
            {
                GameEventSet[eventType].Add(uniqueId, eventSubscribingMethod);

            }
        }
        else
        {
            Dictionary<string, OnGameEvent> newEvent = new Dictionary<string, OnGameEvent> {
                { uniqueId, eventSubscribingMethod}
            };

            GameEventSet.Add(eventType, newEvent);
        }
    }

    /// <summary>
    /// Removing an unknown type or id does nothing.
    /// </summary>
    public void Remove(GameEventType eventType, string uniqueId)
    {
        if (GameEventSet.ContainsKey(eventType))
        {
            if (GameEventSet[eventType].ContainsKey(uniqueId))
            {
                GameEventSet[eventType].Remove(uniqueId);
            }
        }
    }


    public void OnEventInvoke(GameEventType eventType)
    {
        if (!GameEventSet.ContainsKey(eventType))
        {
            return;
        }
        Dictionary<string, OnGameEvent> curEvent = GameEventSet[eventType];

        // Iterates a copy of the values, so a callback may Add or Remove registrations for this
        // type during the loop without invalidating the enumerator; such changes apply from the
        // next invoke.
        foreach (OnGameEvent eventExecute in new List<OnGameEvent>(curEvent.Values))
        {
            Debug.Log("이벤트 발생 적용 ~~~~");
            eventExecute.Invoke(eventType);
        }
    }


    /// <summary>
    /// Each callback receives the type that was raised, so one method can serve several event
    /// types.
    /// </summary>
    public delegate void OnGameEvent(GameEventType eventType);
}
