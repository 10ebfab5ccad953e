using UnityEngine;

/// <summary>
/// Spawns spriteNumber child sprites once in Start and keeps moving each toward a random target
/// inside a square around the start position.
/// </summary>
public class SpriteFloater : MonoBehaviour
{
	//====================================================================================
	//====================================================================================
	// !!!ATTENTION!!!
	// Floater sprite generation script that happens once at start, generating a "blob" of floating sprites with random scaling, looping animations and a random movement pattern.
	// NOTICE: Instantiation and recursive generation of sprites can have an adverse effect on the framerate if set too high workable upward boundary is dependant on the target machine processing and any parents.
	//====================================================================================
	//====================================================================================

	private GameObject[] sprites;

	//===== Public =====

	// Number of Sprites to spawn with public slider for modification
	public int 	spriteNumber = 5;				
	// Image and Scale for sprite changing within the inspector
	public Sprite 	spriteImage;					
	public float 	spriteScaleFactor = .06f;			
	public bool 	randomScaleMod;					
	// LayerOrder to change depth in scene viewer via 2 layers within the inspector
	public int 	spriteLayerOrder = 75;				
	
	// misc settings to make float randomly rotate within a bounded area.
	public int[] 	spriteDirection;				
	public RuntimeAnimatorController spriteAnimator;		
	public Vector2[] spritePosition;				
	public Vector2[] targetPosition;				

	// =====Private =====
	private float[] spriteSpeed;

	[SerializeField] private float speedMin;				
	[SerializeField] private float speedMax;			
	[SerializeField] private float targetDelay = 1f;		
	[SerializeField] private float boundaryMin = -3f;		
	[SerializeField] private float boundaryMax =  3f;		
	
	private Vector2 hiveCenter;					
	
	// Serializing private var and min max introduces a range-based scale slider in the inspector
	[Range(0f, 1f)] public float boundaryAlpha = 0.25f; 		

	void Start ()
	{
		// Per-sprite random offsets and scale tweaks are used only while spawning and are not
		// kept.
		float[] spriteOffsetX = new float[spriteNumber]; 			
		float[] spriteOffsetY = new float[spriteNumber]; 								
		float[] spriteScaleOffset = new float[spriteNumber];				
		
		// create arrays to store settings
		sprites = new GameObject[spriteNumber];					
		spritePosition = new Vector2[spriteNumber];					
		targetPosition = new Vector2[spriteNumber]; 					

		spriteSpeed = new float[spriteNumber];					
		spriteDirection = new int[spriteNumber]; 	
		
		// gets the transform of the parent this script is attached to. 
		hiveCenter = transform.position;				
			
		//===============================================
		// sprite generation
		for (int i = 0; i < spriteNumber; i++) 
		{
			// name them for easier reference.
			sprites[i] = new GameObject("sprite_"+(i + 1)); 
			// make sprites children so they'll move with the parent
			sprites[i].transform.parent = this.transform;			

			// generates random offsets against hiveCenter and boundaries
			spriteOffsetX[i] = Random.Range(boundaryMin, boundaryMax); 
			// With the default bounds of -3 and 3, sprites spawn anywhere in a 6 by 6 square
			// around the centre.
			spriteOffsetY[i] = Random.Range(boundaryMin, boundaryMax); 	
			// set sprites at hiveCenter and a random set value between bundary Min and Max
			sprites[i].transform.position = hiveCenter + new Vector2(spriteOffsetX[i], spriteOffsetY[i]);
			// Random scale an starting positions. then applies both
			spriteScaleOffset[i] = Random.Range(-.015f,.015f); 				
			if (randomScaleMod== true) 
			{
				sprites[i].transform.localScale = new Vector3((spriteScaleFactor+spriteScaleOffset[i]),(spriteScaleFactor+spriteScaleOffset[i]),1f);
			} else 
			{
				sprites[i].transform.localScale = new Vector3(spriteScaleFactor,spriteScaleFactor,1f);
			}
			//===============================================
			// adds required components to sprites 
			sprites[i].AddComponent<SpriteRenderer>();			
			sprites[i].AddComponent<Animator>();
			// custom animator class integration
			sprites[i].AddComponent<AnimSpeedFX>();
			//assigns internal sprite values to selected image and layer
			sprites[i].GetComponent<SpriteRenderer>().sprite = spriteImage;				
			sprites[i].GetComponent<SpriteRenderer>().sortingOrder = spriteLayerOrder;
			// gives the sprite an animator controller asset to know what to do with.
			sprites[i].GetComponent<Animator> ().runtimeAnimatorController = spriteAnimator; 
		}

		//invokes NewTarget repeatedly every targetDelay seconds
		InvokeRepeating ("NewTarget", 0, targetDelay); 				
	}
		
	//===============================================
	// Update is called once per frame
	void Update () 									
	{
		SpriteRandomMove();
	}

	//===============================================
	// function to visualize the blob bounds
	void OnDrawGizmosSelected() 								
	{			
		Gizmos.color = new Color (1, 0, 0, .25f); 									// sets gizmo coloring and transparency		
		// The gizmo is centred on the current position and sized from boundaryMax alone, so it
		// matches the spawn area only when boundaryMin equals minus boundaryMax.
		Gizmos.DrawCube(transform.position, new Vector2((boundaryMax * 2),(boundaryMax * 2)));
	}

	//===============================================
	// custom method for sprite movement. 
	void SpriteRandomMove() 					
	{
		// loops sprite position references regardless of count but respects math			
		for (int i = 0; i < sprites.Length; i++) 					
		{	
			// sets sprite positions to the same reference as vars
			spritePosition[i] = sprites[i].transform.position;			
			// scales the speed by the frame time
			float step = spriteSpeed[i] * Time.deltaTime;			
			// now moves the sprite based on all the information it has just garnered.
			sprites[i].transform.position = Vector2.MoveTowards (spritePosition[i], targetPosition[i], step); 
		}								
	}
		
	//===============================================
	// accessed by the invoke repeater. literally random array generation in sight.
	public void NewTarget () 						
	{
		// runs through sprites...again... 		
		for (int i = 0; i < sprites.Length; i++) 					
		{
			//==  heavy handed stuff ==
			// selects target somewhere near relative hive center 
			targetPosition[i] = new Vector2(Random.Range(hiveCenter.x + boundaryMin,hiveCenter.x + boundaryMax), Random.Range(hiveCenter.y + boundaryMin, hiveCenter.y + boundaryMax)); 
			// sets a random speed based on miniumum and maximum speed values
			spriteSpeed[i] = Random.Range(speedMin, speedMax); 		

			// we can also direct the direction of axis defined by integers with random choice to change the Local Y axis			
			spriteDirection[i] = Random.Range(0,2); 	
			// statements for rotating the render/sprite left or right.
			if (spriteDirection[i] == 1) 			
			{
				// Rotate adds 180 degrees to the current rotation, so each draw of 1 flips the
				// sprite relative to how it currently faces.
				sprites[i].transform.Rotate(0f,180f, 0f);
			} else if (spriteDirection[i] == 0) 		      
			{
				if (sprites[i].transform.localRotation.y == 0) 		// if left do not change
				{
					sprites[i].transform.Rotate(0f,0f,0f);
				}
			}
		}
	}
}
