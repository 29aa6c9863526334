using UnityEngine;
using System.Collections.Generic;

public class CameraEvents {

	public delegate void EventHandler();
	public enum eCameraEvents{Shocker,Normal,CameraMenu,WaterRoad,PoliceZone,FastMode}
	static eCameraEvents s_CameraState;

	static Dictionary<eCameraEvents,EventHandler> s_EventDictionary;

	/// <summary>
	/// Every enum value gets a null entry, so registering for any value adds to that value's
	/// existing entry.
	/// </summary>
	static CameraEvents(){
		ResetEvents(); //It's a constructor for this class which sets all delegate to null of Dictionary;
	}

	//To register the events needed for triggering Camera angle update accordingly.
	public static void RegisterEvent(eCameraEvents ev, EventHandler method){
		// The else branch cannot happen for a declared enum value; it only logs.
		if(s_EventDictionary.ContainsKey(ev)){
			s_EventDictionary[ev] += method;
		}
		else{
			Debug.Log(ev.ToString()+"is not registered as it is not declared in eCameraEvents Enum");
		}
	}

	//This method is for removal of events from existing list
	//of delegates;
	public static void DeRegisterEvent(eCameraEvents ev, EventHandler method){
		if(s_EventDictionary.ContainsKey(ev) && s_EventDictionary[ev]!=null)
		{
			s_EventDictionary[ev]-=method;
		}
	}

	//To trigger an particular event according to current game state.
	public static void TriggerEvent(eCameraEvents ev){
		if(s_EventDictionary.ContainsKey(ev) && s_EventDictionary[ev]!=null){
			s_EventDictionary[ev]();
			s_CameraState = ev;
		}
	}
	
	//To set all delegates values to null.
	public static void ResetEvents(){
		s_EventDictionary = new Dictionary<eCameraEvents,EventHandler>();
		System.Array enumValues = System.Enum.GetValues(typeof(eCameraEvents)); //Returns array of enum values of eCameraEvents
		
		foreach(eCameraEvents ev in enumValues){
			s_EventDictionary.Add(ev,null);
		}
	}

	//To get current camera state.
	public static eCameraEvents GetCameraState(){
		return s_CameraState;
	}
}
