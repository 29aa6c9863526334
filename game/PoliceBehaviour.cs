/*
 * Runs a pursuer that waits 10 units behind the player and, once StartFollow is called, takes a
 * lane beside the player, shows a warning for one second, drives forward to the player's z, plays
 * an attack animation, then backs off and resets. Update is a state machine driven by stateTime,
 * attackTime and the boolean flags. SetMyArea picks the lane and the attack side, and OnGUI draws
 * the warning while showDangerSignal is set.
 */
using UnityEngine;

public class PoliceBehaviour : MonoBehaviour
{
	GameObject target;
	Character		script;
	GameObject		barrier;
	Enumerations.Area		area;
	float					speed;
	public	Animation				anim;
	float					stateTime;
	float 					attackTime;
	bool					switchAnimation;
	bool					comingToCharacter;
	bool					jumpRight;
	bool					jumpLeft;
	bool					showDangerSignal;
	bool					startFollowing;
			
	// Use this for initialization
	void Start ()
	{
		startFollowing = false;
		
		target = GameObject.Find("PaajiWithScooter");
		script = target.GetComponent<Character>();
		
		speed = 9.0f;
		SetMyArea(script.characterArea);
		// Trails 10 units behind the target on z. Update repeats this every frame until a chase
		// starts.
		transform.position = new Vector3(transform.position.x,transform.position.y,target.transform.position.z - 10);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(script == null)
			return;
		
		if(!startFollowing)
		{
			transform.position = new Vector3(transform.position.x,transform.position.y,target.transform.position.z - 10);
			return;
		}
		
		// The first second of a chase is the warning phase: the danger box is shown and the camera
		// gets the PoliceZone event.
		if(stateTime > 1.0f)
		{
			if(transform.position.z < target.transform.position.z && attackTime < 1.0f && comingToCharacter)
			{
				transform.Translate(new Vector3(0,0,speed * Time.deltaTime));
				showDangerSignal = false;
			}
			else
			{
				// After catching up, this pauses for half a second while attackTime builds up.
				if(attackTime < 0.5f)
				{
					attackTime+= Time.deltaTime;
					ObstacleManager.policeMode = false;
				}
				else
				{
					// switchAnimation makes the attack crossfade fire only once per chase.
					if((anim.IsPlaying("idleLeft") || anim.IsPlaying("idleRight")) && !switchAnimation)
					{
						if(jumpRight)
						{
							anim.CrossFade("attackRight");
						}
						else if(jumpLeft)
						{
							anim.CrossFade("attackLeft");
						}
						
						switchAnimation = true;
						comingToCharacter = false;
					}
					else 
					{
						if(!anim.IsPlaying("attackRight") && !anim.IsPlaying("attackLeft"))
						{				
							// Retreats at three quarters of chase speed, so 9 becomes 6.75 units
							// per second backward.
							transform.Translate(new Vector3(0,0,((-3)*speed/4)*Time.deltaTime));
							
							
							// Once more than 12 units behind, the chase state is cleared, the lane
							// is picked again and the multiplier is raised. The pursuer then goes
							// back to trailing.
							if((target.transform.position.z - transform.position.z) > 12)
							{
								CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Normal);
								
								stateTime = 0;
								attackTime = 0;
								switchAnimation = false;
								jumpRight = false;
								jumpLeft = false;
								
								SetMyArea(script.characterArea);
								
								startFollowing = false;
								RoadPanning.multiplier++;
							}
						}
					}
				}
			}
		}
		else
		{
			showDangerSignal = true;
			stateTime+=Time.deltaTime;
			CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.PoliceZone);
		}
	}
	
	/// <summary>
	/// Picks a lane next to the player's lane and sets the jump flag toward the player. It only
	/// ever sets flags to true, so callers must clear them first.
	/// </summary>
	void SetMyArea(Enumerations.Area chArea)
	{
		if(chArea == Enumerations.Area.Left)
		{
			area = Enumerations.Area.Mid;
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
			jumpLeft = true;
			comingToCharacter = true;
			anim.CrossFade("idleLeft");
			
		}
		else if(chArea == Enumerations.Area.Mid)
		{
			// The integer Range gives 1 to 4, so 1 or 2 means the left lane and 3 or 4 the right
			// lane, each with even odds.
			int randomVal = UnityEngine.Random.Range(1,5);
				
			if(randomVal <3)
			{
				area = Enumerations.Area.Left;
				transform.position = new Vector3(-2.2f,transform.position.y,transform.position.z);
				jumpRight = true;
				anim.CrossFade("idleRight");
			}
			else 
			{
				area = Enumerations.Area.Right;
				transform.position = new Vector3(2.2f,transform.position.y,transform.position.z);
				jumpLeft = true;
				anim.CrossFade("idleLeft");
			}
			
			comingToCharacter = true;
		}
		else if(chArea == Enumerations.Area.Right)
		{
			area = Enumerations.Area.Mid;
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
			jumpRight = true;
			comingToCharacter = true;
			anim.CrossFade("idleRight");
		}
	}
	
	void OnGUI()
	{
		if(showDangerSignal)
		{
			Rect	rect = new Rect();
			
			switch(area)
			{
				case Enumerations.Area.Left:
					rect.Set(40,360,80,100);
					break;
				case Enumerations.Area.Mid:
					// In the middle lane, the jump direction decides which side the warning box is
					// drawn on.
					if(jumpLeft)
					{
						rect.Set(400,360,80,100);
					}
					else if(jumpRight)
					{
						rect.Set(40,360,80,100);
					}
					break;
				case Enumerations.Area.Right:
					rect.Set(400,360,80,100);
					break;
			}
		
			GUI.Box(SetGUIResolutionAutomatically.PseudoRect_Potrait.SetRect(rect),gameObject.GetComponent<SpriteAnimation>().mainTexture,GUIStyle.none);
		}
	}
	
	/// <summary>
	/// Starts a chase. The timers and jump flags are reset before SetMyArea, because it cannot
	/// clear them.
	/// </summary>
	public void StartFollow()
	{
		stateTime = 0f;
		attackTime = 0;
		switchAnimation = false;
		jumpRight = false;
		jumpLeft = false;
		startFollowing = true;
		
		//set position according to player position
		SetMyArea(script.characterArea);
	}
}
