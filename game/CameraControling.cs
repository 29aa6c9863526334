/*
 * Drives a chase camera that follows a target transform from behind and above, with its framing
 * set by camera events. Start registers one handler per camera event and then fires the menu
 * event, so the first framing is the menu one. Each handler sets goal height, distance and field
 * of view, swaps the shared target, and reseeds the eased values. Update eases toward those goals,
 * and LateUpdate places and aims the camera from the eased values.
 */
using UnityEngine;

public class CameraControling : MonoBehaviour {
	public float distance;
	public float height ;
	/// <summary>
	/// Lerp factor per second for height, distance and field-of-view easing. At 60 fps the factor
	/// is 2 × 0.0167 ≈ 0.033, so each frame closes about 3% of the remaining gap.
	/// </summary>
	float heightDamping =2.0f;
	/// <summary>
	/// Yaw follows more slowly than height. At 60 fps, 0.8 per second closes about 1.3% of the yaw
	/// gap per frame.
	/// </summary>
	float rotationDamping =0.8f;
	public float fieldOfView ;
	/// <summary>
	/// These smoothed values are the ones actually used for placement. They trail height, distance
	/// and fieldOfView, and each camera setting handler reseeds them.
	/// </summary>
	float easedHeight = 10;
	float easedDistance = 20;
	float easedFieldOfView = 35;
	public GameObject targetedGameObjInNormal;
	public GameObject targetedGameObjInUnderTruck;
	public GameObject targetedGameObjInMenu;
	/// <summary>
	/// The field is static, so every instance of this class shares it and each setting handler
	/// replaces it. LateUpdate does nothing while it is null or destroyed.
	/// </summary>
	public static Transform s_target;
	// Use this for initialization
	void Start () {

		s_target = targetedGameObjInNormal.transform;
		CameraEvents.RegisterEvent(CameraEvents.eCameraEvents.Normal,new CameraEvents.EventHandler(CameraSettingNormal));
		CameraEvents.RegisterEvent(CameraEvents.eCameraEvents.Shocker, new CameraEvents.EventHandler(CameraSettingShocker));
		CameraEvents.RegisterEvent(CameraEvents.eCameraEvents.FastMode, new CameraEvents.EventHandler(CameraSettingsFastMode));
		CameraEvents.RegisterEvent(CameraEvents.eCameraEvents.WaterRoad, new CameraEvents.EventHandler(CameraSettingWaterRoad));
		CameraEvents.RegisterEvent(CameraEvents.eCameraEvents.CameraMenu,new CameraEvents.EventHandler(CameraSettingMenu));
		CameraEvents.RegisterEvent(CameraEvents.eCameraEvents.PoliceZone, new CameraEvents.EventHandler(CameraSettingPoliceZone));
		// This fires after all registrations so that CameraSettingMenu runs now and the first
		// framing aims at the menu object.
		CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.CameraMenu);
	}
	void Update()
	{
		// Lerp closes only a fraction of each gap per frame, so the eased values approach the
		// goals gradually instead of jumping to them.
		if(easedHeight!=height || easedDistance!=distance || easedFieldOfView!=fieldOfView){
			easedHeight = Mathf.Lerp(easedHeight, height, heightDamping * Time.deltaTime);
			easedDistance = Mathf.Lerp(easedDistance, distance, heightDamping * Time.deltaTime);
			// Field of view is eased with heightDamping, not rotationDamping.
			easedFieldOfView = Mathf.Lerp(easedFieldOfView, fieldOfView, heightDamping * Time.deltaTime);
		}
	}
	// Update is called once per frame
	void LateUpdate () {
		// Unity's bool conversion treats a destroyed target as false, so a removed target makes
		// the camera skip placement instead of throwing.
		if (!s_target)
			return;
		
		// Unity runs LateUpdate after all Update calls. The eased values and the target's movement
		// for this frame are therefore already in place.
		camera.fieldOfView=easedFieldOfView;
		// Calculate the current rotation angles
		float wantedRotationAngle = s_target.eulerAngles.y;
		// The height goal is relative to the target, so a rising target lifts the camera too.
		float wantedHeight = s_target.position.y + easedHeight;
		
		// Current yaw and height are read back from the camera itself, so damping carries over
		// from frame to frame without extra fields.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = s_target.position;
		// The camera sits easedDistance behind the target along the damped yaw, ignoring the
		// target's pitch and roll.
		transform.position -= currentRotation * Vector3.forward * easedDistance;
		
		// Set the height of the camera
		transform.position =new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt(s_target);
	}
	/// <summary>
	/// These delegates wrap the same instance methods as the ones built in Start, so they compare
	/// equal to the registered ones.
	/// </summary>
	void OnDestroy()
	{
		CameraEvents.DeRegisterEvent(CameraEvents.eCameraEvents.Normal,new CameraEvents.EventHandler(CameraSettingNormal));
		CameraEvents.DeRegisterEvent(CameraEvents.eCameraEvents.Shocker, new CameraEvents.EventHandler(CameraSettingShocker));
		CameraEvents.DeRegisterEvent(CameraEvents.eCameraEvents.FastMode, new CameraEvents.EventHandler(CameraSettingsFastMode));
		CameraEvents.DeRegisterEvent(CameraEvents.eCameraEvents.WaterRoad, new CameraEvents.EventHandler(CameraSettingWaterRoad));
		CameraEvents.DeRegisterEvent(CameraEvents.eCameraEvents.CameraMenu,new CameraEvents.EventHandler(CameraSettingMenu));
		CameraEvents.DeRegisterEvent(CameraEvents.eCameraEvents.PoliceZone, new CameraEvents.EventHandler(CameraSettingPoliceZone));
	}
	
	/// <summary>
	/// Each handler sets the goals and picks the target. It then reseeds easedHeight and
	/// easedDistance from the camera's present offset, so easing starts from where the camera is
	/// rather than from the previous goal.
	/// </summary>
	void CameraSettingNormal()
	{
		height=2.7f;
		distance=14.5f;
		Time.timeScale=1;
		fieldOfView=30;
		s_target=targetedGameObjInNormal.transform;
		// Moves the normal target locally to y 1 and z 2.5 and keeps x. The water-road setting
		// moves the same object to y 0 and z −0.118, so switching between the two shifts the
		// follow point.
		s_target.transform.localPosition=new Vector3(s_target.transform.localPosition.x,1f,2.5f);
		easedHeight=Mathf.Abs(transform.position.y-s_target.position.y);
		// Seeded from the world z separation alone; x separation is not included.
		easedDistance=Mathf.Abs(transform.position.z-s_target.position.z);
	}
	
	/// <summary>
	/// Sets the same goals as the normal setting but leaves the target's local position unchanged.
	/// </summary>
	void CameraSettingsFastMode()
	{
		height=2.7f;
		distance=14.5f;
		Time.timeScale=1;
		fieldOfView=30;
		s_target=targetedGameObjInNormal.transform;
		easedHeight=Mathf.Abs(transform.position.y-s_target.position.y);
		easedDistance=Mathf.Abs(transform.position.z-s_target.position.z);
	}
	
	/// <summary>
	/// Places the camera higher and farther back than the normal setting, with a wider field of
	/// view.
	/// </summary>
	void CameraSettingShocker()
	{
		height=3.5f;
		distance=17.5f;
		Time.timeScale=1;
		fieldOfView=35;
		s_target=targetedGameObjInNormal.transform;
		easedHeight=Mathf.Abs(transform.position.y-s_target.position.y);
		easedDistance=Mathf.Abs(transform.position.z-s_target.position.z);
	}

	void CameraSettingWaterRoad()
	{
		height=2.7f;
		distance=14.5f;
		Time.timeScale=1;
		fieldOfView=30;
		s_target=targetedGameObjInNormal.transform;
		s_target.transform.localPosition=new Vector3(s_target.transform.localPosition.x,0,-0.118f);
		easedHeight=Mathf.Abs(transform.position.y-s_target.position.y);
		easedDistance=Mathf.Abs(transform.position.z-s_target.position.z);
	}

	/// <summary>
	/// Height 0 and distance 0.01 bring the camera almost onto the menu target. The field of view
	/// of 60 is the widest of all the handlers.
	/// </summary>
	void CameraSettingMenu()
	{
		height=0;
		distance=0.01f;
		Time.timeScale=1;
		fieldOfView=60;
		s_target=targetedGameObjInMenu.transform;
		easedHeight=Mathf.Abs(transform.position.y-s_target.position.y);
		easedDistance=Mathf.Abs(transform.position.z-s_target.position.z);
	}

	/// <summary>
	/// This is the one handler that does not set Time.timeScale, so whatever scale is current stays
	/// in effect.
	/// </summary>
	void CameraSettingPoliceZone()
	{
		height=4;
		distance=25f;
		s_target=targetedGameObjInNormal.transform;
		fieldOfView=45;
		easedHeight=Mathf.Abs(transform.position.y-s_target.position.y);
		easedDistance=Mathf.Abs(transform.position.z-s_target.position.z);
	}
}
