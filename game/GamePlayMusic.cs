/*
 * Plays and mutes the game's audio through static members. Start gathers every AudioSource on this
 * object into a shared list, sets the base volume to 0.5 and applies the saved music-off flag.
 * Static play and stop find sources by clip name, and play scales the volume by the base value.
 * Start must run before any static method is called, because the list is created there.
 */
using UnityEngine;
using System.Collections;

public class GamePlayMusic : MonoBehaviour {
	private static bool isMute;
	public static bool IsMute { 
		get 
		{ 
			return isMute; 
		} 
		set 
		{ 
			// Side effects run only on a change of state: turning mute on stops every source, and
			// turning it off restarts them. Setting the same value again just stores it.
			if(!isMute && value)
			{
				isMute = value;
				StopAll();
			}
			else if(isMute && !value)
			{
				isMute = value;
				ResumeAll();
			}			
			isMute = value;
		} 
	}

	
	static ArrayList sounds;
	static float volume;
	
	// Use this for initialization
	void Start () {
		sounds = new ArrayList();	
		// The list is still empty here, so this call only records 0.5 as the base volume that play
		// uses.
		SetVolume(0.5f);	
		AudioSource[] sources = this.gameObject.GetComponents<AudioSource>();
		foreach(AudioSource a in sources){
			sounds.Add(a);
		}
		// Going through the setter lets a saved music-off flag stop the sources that were just
		// collected.
		IsMute = PlayerDataFile.IsMusicOff;
		if(!isMute) {
			ResumeAll();			
		}
		
		
	}
	
	
	public static void play(string str){
		if(!isMute)
		{
			for(int i = 0; i < sounds.Count;i++){
				if(str == ((AudioSource)sounds[i]).clip.name){
					((AudioSource)sounds[i]).volume = volume;
					((AudioSource)sounds[i]).Play();
				}
			}
		}
	}
	public static void play(string str, float vol){
		if(!isMute)
		{
			for(int i = 0; i < sounds.Count;i++){
				// The volume is relative to the base, so a base of 0.5 with vol 0.6 gives 0.3.
				if(str == ((AudioSource)sounds[i]).clip.name){				
					((AudioSource)sounds[i]).volume = volume*vol;
					((AudioSource)sounds[i]).Play();
				}				
				
			}
		}	
	}
	public static void stop(string str){
		// While muted this does nothing, since turning mute on already stopped all sources.
		if(!isMute) { 
		for(int i = 0; i < sounds.Count;i++){
			if(str == ((AudioSource)sounds[i]).clip.name){
				((AudioSource)sounds[i]).Stop();
			}
		}
		}
	}
	public static void StopAll(){
		for(int i=0;i<sounds.Count;i++)
		{
			((AudioSource)sounds[i]).Stop();
		}
	}

	public static void ResumeAll(){
		if(!isMute) { 
			for(int i=0;i<sounds.Count;i++)
			{
				// Sources that are already playing are skipped, so they are not restarted from the
				// beginning.
				if(!((AudioSource)sounds[i]).isPlaying){
					((AudioSource)sounds[i]).Play();
				}
			}
		}		
	}
	
	public static void SetVolume(float vol){
		for(int i = 0; i < sounds.Count;i++){
			((AudioSource)sounds[i]).volume = vol;
		}
		volume = vol;
	}
}
