using UnityEngine;
using System.Collections.Generic;

public class GameEvents 
{
	//Creating Delegate for Event handler
	public delegate void EventHandler();

	//----------------------------------
	//Events associated with the Game
	public enum eGameEvents
	{
		GameStart,
		GamePause,
		GameOver,
		GameStop,
		GameMenu,
		GameTapped,
		GameFreeZone,
		GameTutorialMode,
		FirstPoliceMode
	}
	
	//Record the current state
	static private eGameEvents s_GameState;
	
	//Create dictionary for dynamic handler method assignment
	static Dictionary<eGameEvents,EventHandler> s_EventsDictionary;
	
	//Static constructor
	static GameEvents()
	{
		ResetEvents ();	
	}

	//To register the events needed for triggering oever all game events.
	public static void RegisterEvent(eGameEvents ev,EventHandler method)
	{
		if(s_EventsDictionary.ContainsKey(ev)) 
		{
			s_EventsDictionary[ev]+=method;
		}
		else
		{
			Debug.Log (ev.ToString()+"is not registered as it is not declared in eGameEvents Enum");
		}
	}

	//Remove the method sign up from the event
	public static void DeRegisterEvent(eGameEvents ev,EventHandler method)
	{
		// Removing an unregistered method does nothing.
		if(s_EventsDictionary.ContainsKey(ev) && s_EventsDictionary[ev]!=null)
		{
			s_EventsDictionary[ev]-=method;
		}
	
	}

	//To trigger an particular event according to current game state.
	public static void TriggerEvent(eGameEvents ev)
	{
		if(s_EventsDictionary.ContainsKey(ev) && s_EventsDictionary[ev]!=null)
		{
			s_EventsDictionary[ev]();
			s_GameState = ev;
		}
	}

	//To get current game state.
	public static eGameEvents GetGameState()
	{
		return s_GameState;
	}

	/// <summary>
	/// Replaces the dictionary, which also clears every listener.
	/// </summary>
	public static void ResetEvents()
	{
		s_EventsDictionary = new Dictionary<eGameEvents, EventHandler>();
		System.Array enumValues = System.Enum.GetValues(typeof(eGameEvents));		
		
		foreach(eGameEvents ev in enumValues)
		{
			s_EventsDictionary.Add(ev,null);
		}
	}

}
