using UnityEngine;
using System.Collections;

public class GamePlaySounds : MonoBehaviour {
	// A plain flag: PlayerDataFile sets it before any Start has run.
	public static bool IsMute { get; set; }
	
	// Empty until Start, so the static methods do nothing before that.
	static AudioSource[] sounds = new AudioSource[0];
	
	// Use this for initialization
	void Start () {
		sounds = this.gameObject.GetComponents<AudioSource>();
		IsMute = PlayerDataFile.IsSFXOff;
	}
	
	public static void play(string str){
		if(!IsMute)
		{
			foreach(AudioSource a in sounds){
				if(str == a.clip.name){
					a.Play();
				}
			}
		}
	}
	
	public static void playWithPitch(string str, float pitch){
		if(!IsMute)
		{
			foreach(AudioSource a in sounds){
				if(str == a.clip.name){
					a.pitch = pitch;
					a.Play();
				}
			}
		}
	}
	
	public static void stop(string str){
		foreach(AudioSource a in sounds){
			if(str == a.clip.name){
				a.Stop();
			}
		}
	}
	
	public static bool isPlaying(string str){
		foreach(AudioSource a in sounds){
			if(str == a.clip.name && a.isPlaying){
				return true;
			}
		}
		return false;
	}
	
	public static void StopAll(){
		foreach(AudioSource a in sounds){
			a.Stop();
		}
	}
}
