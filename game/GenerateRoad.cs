/*
 * Extends the RoadPanning road list with pieces loaded from Resources and has ObstacleManager lay
 * obstacle patterns on them. Generation picks a prefab and multiplier flag by load number.
 * AddComponent then chains that many pieces, each placed at the EndRoad child of the current last
 * piece. A trigger from an object named "Collider" resets the counters and remaps the static
 * loadNo. Start must run first to fetch the components on the object named "game".
 */
using UnityEngine;

public class GenerateRoad : MonoBehaviour {

	public static int loadNo;
	public static int previousLoadNo;

	static int patternNo=8;

	private bool NoObstacle;

	public static bool policeMode;

	// Use this for initialization
	void Start () {
		script=GameObject.Find("game").GetComponent<RoadPanning>();
		roadPoolingScript = GameObject.Find("game").GetComponent<RoadPooling>();
		obstacleManagerScript = GameObject.Find("game").GetComponent<ObstacleManager>();
	}

	RoadPanning script;

	RoadPooling roadPoolingScript;

	ObstacleManager obstacleManagerScript;
	 
	public static int extraAddition;
	public static bool showMultiplier1;
	public static bool showMultiplier2;
	public static bool showMultiplier3;

	void Generation(int loadNo)
	{
		switch(loadNo)
		{
		case 0:
			// The piece count is truncated from distanceBetweenObstacles*10/63.3. A gap of 126.6
			// gives 1266/63.3 = 20 pieces.
			AddComponent(script.road[script.road.Count-1],"FinalRoad",(int)((obstacleManagerScript.distanceBetweenObstacles*10)/63.3f),10);

			break;
		case 1:
			showMultiplier2=true;
			AddComponent(script.road[script.road.Count-1],"FinalRoad",(int)((obstacleManagerScript.distanceBetweenObstacles*10)/63.3f),10);

			break;
		case 2:
			showMultiplier1=true;
			AddComponent(script.road[script.road.Count-1],"FinalRoad2",(int)((obstacleManagerScript.distanceBetweenObstacles*10)/63.3f),10);

			break;
			
		}
	}

	/// <summary>
	/// The very first pattern start comes from a road piece. Every later start follows on from the
	/// previous pattern.
	/// </summary>
	static bool startPointSet;

	void AddComponent(GameObject obj, string component,int limit,int NoOfObstaclePattern){

		// Each iteration attaches to whatever piece is now last in the road list, so the new
		// pieces line up end to end.
		for(int i=0;i<limit;i++)
		{

		GameObject ToAddObj=Instantiate(Resources.Load(component))as GameObject;
		// obj becomes the new piece. It is null if the last piece has no EndRoad child.
		obj=FindingAndAttachingRoadComponent(script.road[script.road.Count-1], ToAddObj);
			
		// Obstacle patterns are generated once per call, on the first new piece.
		if(i==0 && NoOfObstaclePattern>0)
		{
			if(!startPointSet)
			{
				startPointSet=true;
				obstacleManagerScript.startPoint=new Vector3(obj.transform.position.x,obj.transform.position.y,obj.transform.position.z);
			}
			else
			{
				obstacleManagerScript.startPoint=obstacleManagerScript.lastPatternPosition.transform.position;
				// The start is the last pattern's z plus the gap plus the previous pattern's
				// length. For example, 100 + 30 + 20 gives z 150.
				obstacleManagerScript.startPoint.z=obstacleManagerScript.startPoint.z+obstacleManagerScript.distanceBetweenObstacles+obstacleManagerScript.previousPattern.Distance;
			}
			obstacleManagerScript.GeneratePatternThroughTime(obj,NoOfObstaclePattern);
		}
		
		if(NoOfObstaclePattern>0)
		{
			// Here loadNo is the static field. When it differs from previousLoadNo, this piece
			// gets a Tunnel and the field is synced, so later pieces get obstacle positions
			// instead. OnTriggerEnter sets previousLoadNo to -1, which forces a tunnel unless
			// loadNo is also -1.
			if(previousLoadNo!=loadNo)
			{

				AttachResourceAsChild(ToAddObj,"Tunnel", obj.transform.position.z);
				previousLoadNo = loadNo;
			}
			else if(!NoObstacle)
				obstacleManagerScript.FindObstaclePatternPosition(obj,NoOfObstaclePattern);
		}
		}
	}

	GameObject FindingAndAttachingRoadComponent(GameObject obj,GameObject AddingComponent)
	{
		GameObject EndRoad=FindChildObj(obj,"EndRoad");
		if(EndRoad!=null)
		{
			AddingComponent.transform.position=EndRoad.transform.position;
			// The piece sits at x 0, y 0 at the EndRoad's z. Unlike the RoadPanning version, this
			// method adds the piece to the road list itself.
			AddingComponent.transform.position=new Vector3(0,0,EndRoad.transform.position.z);
		script.road.Add(AddingComponent);
			return AddingComponent;
		}
		return null;
	}

	GameObject AttachResourceAsChild(GameObject obj, string component, float z)
	{
		GameObject AttachedObj=Instantiate(Resources.Load(component))as GameObject;
		AttachedObj.transform.position = new Vector3(obj.transform.position.x,obj.transform.position.y,z);
		
		// Parenting makes the attached object move with the road piece.
		AttachedObj.transform.parent=obj.transform;
		
		return AttachedObj;
	}
	
	GameObject FindChildObj(GameObject parentObj, string childName){
		// GetComponentsInChildren includes the parent itself, so the parent can match its own
		// name. The first match in hierarchy order wins.
		Transform[] children = parentObj.GetComponentsInChildren<Transform>();
		
		
		foreach(Transform s in children){
			if(s.name == childName){
				return s.gameObject;
			}
		}
		return null;
	}


	void OnTriggerEnter(Collider other)
	{
		if(other.name=="Collider")
		{
			ObstacleManager.count = 0;
			previousLoadNo = -1;
			extraAddition=0;
			// A multiplier above 2 drops back to 1 and forces loadNo to 1, which none of the
			// remaps below change.
			if(RoadPanning.multiplier >2)
			{
				RoadPanning.multiplier = 1;
				loadNo = 1;
			}
			
			Debug.Log("loadNo"+loadNo);
			// The remap sends 2 to -1, 10 to 4 and 18 to 10. Any other value is left as it is.
			if(loadNo == 2)
			{
				loadNo = -1;
			}
			else if(loadNo == 10)
			{
				loadNo = 4;
			}
			else if(loadNo == 18)
			{
				loadNo = 10;
			}
			
		}
	}

}
