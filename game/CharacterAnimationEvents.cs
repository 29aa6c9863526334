/*
 * Static event bus for character animation events: each enum value maps to a multicast delegate,
 * handlers subscribe and unsubscribe by value, and TriggerEvent runs them and records that value
 * as the current animation state.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CharacterAnimationEvents
{
    public
        enum eCharacterAnimationEvents
    {
        Idle, Left, Right, Jump, Slide, Wheelie, Death
    }

    private static eCharacterAnimationEvents s_CharacterAnimationState;
    /// <summary>
    /// Starts as Idle, the enum's default value.
    /// </summary>
    public static eCharacterAnimationEvents GetCharacterAnimationState()
    {
        return s_CharacterAnimationState;
    }

    public delegate void EventHandler();

    //Declare event Dictionary
    private static Dictionary<eCharacterAnimationEvents, EventHandler> s_EventDictionary;

    #region EventSubscription

    static CharacterAnimationEvents()
    {
        ResetEvents();
    }

    public static void RegisterEvent(eCharacterAnimationEvents ev, EventHandler method)
    {
        if (s_EventDictionary.ContainsKey(ev))
            s_EventDictionary[ev] += method;
        else
            Debug.Log(ev.ToString() + "is not registered as it is not declared in eCameraEvents Enum");
    }

    public static void DeRegisterEvent(eCharacterAnimationEvents ev, EventHandler method)
    {
        if (s_EventDictionary.ContainsKey(ev))
            if (s_EventDictionary[ev] != null)
                s_EventDictionary[ev] -= method;
    }

    #endregion

    /// <summary>
    /// Raises the event. All the classes which are suscribed to this events will get notified.
    /// </summary>
    /// <param name="ev">Event.</param>
    public static void TriggerEvent(eCharacterAnimationEvents ev)
    {
        // State is recorded only when subscribers exist and after they return, so handlers see the
        // previous event and an outer event overwrites one raised inside a handler.
        if (s_EventDictionary.ContainsKey(ev))
            if (s_EventDictionary[ev] != null)
            {
                s_EventDictionary[ev]();
                s_CharacterAnimationState = ev;
            }
    }

    /// <summary>
    /// Resets the events.
    /// </summary>
    public static void ResetEvents()
    {
        // Drops every subscriber; a null entry per value keeps all keys registrable.
        s_EventDictionary = new Dictionary<eCharacterAnimationEvents, EventHandler>();
        var values = Enum.GetValues(typeof(eCharacterAnimationEvents));
        foreach (eCharacterAnimationEvents val in values)
        {
            s_EventDictionary.Add(val, null);
        }
    }
}
