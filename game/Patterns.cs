/*
 * Holds the data for one obstacle pattern: names for the left, center and right lanes, a distance,
 * a road type, and bus and car speeds. Both constructors start the speeds at 12 and the distance
 * at 0. Lanes stay null unless they are given.
 */
using UnityEngine;

public class Patterns {

	
	string left,center,right;
	public float busSpeed,carSpeed;
	float distance;
	string roadType;

	public Patterns()
	{
		left=center=right=null;		
		distance=0;
		busSpeed=12;
		carSpeed=12;
		roadType=null;
	}

	public Patterns(string l, string c, string r)
	{
		left=l;
		center=c;
		right=r;
		distance=0;
		busSpeed=12;
		carSpeed=12;
		roadType=null;
	}

	public string Left
	{
		get{return left;}
		set { left = value;}
	}

	public string Center
	{
		get{return center;}
		set { center = value;}
	}

	public string Right
	{
		get{return right;}
		set { right = value;}
	}

	public float Distance
	{
		get{return distance;}
		set { distance = value;}
	}

	public string RoadType
	{
		get{ return roadType; }
		set { roadType = value;}
	}
}
