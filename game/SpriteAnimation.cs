using UnityEngine;

public class SpriteAnimation : MonoBehaviour {

	public Texture mainTexture;
	public Texture[] textureArray;
	public float spriteTime;
	float stateTime;
	
	void Awake()
	{
		stateTime = 0;
	}
	
	// Use this for initialization
	void Start () {
		mainTexture = textureArray[0];
	}
	
	// Update is called once per frame
	void Update () {
		// Frame index is elapsed time divided by spriteTime, wrapped; for example, 0.35 s at 0.1 s
		// with 4 textures gives frame 3.
		mainTexture = textureArray[(int)(stateTime/spriteTime)%(textureArray.GetLength(0))];
		stateTime +=Time.deltaTime;
		GetComponent<Renderer>().material.mainTexture=mainTexture;
	}
}
