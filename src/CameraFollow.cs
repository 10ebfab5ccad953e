using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public GameObject target;
	public float xMargin = 1f; // Distance in the x axis the player can move before the camera follows.
	public float yMargin = 1f; // Distance in the y axis the player can move before the camera follows.
	public float xSmooth = 8f; // How smoothly the camera catches up with it's target movement in the x axis.
	public float ySmooth = 8f; // How smoothly the camera catches up with it's target movement in the y axis.
	public Vector2 maxXAndY; // The maximum x and y coordinates the camera can have.
	public Vector2 minXAndY; // The minimum x and y coordinates the camera can have.
	public float perspectiveZoomSpeed = 0.5f; // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;

	GameObject player;
	GameObject cam;
	GameObject mainCam;
	public bool zoomBool;
	public bool stopY;
	const float DEFAULT_Y=-1.5f;
	const float DEFAULT_CAP_MAX=0.1f;
	const float DEFAULT_CAP_MIN=0.1f;
	public float cap;



	void Awake ()
	{
		player = GameObject.Find("Player");
		mainCam = GameObject.Find ("Main Camera");
		cam = GameObject.Find ("CameraParallax");
		zoomBool = false;
		stopY = true;
		cap = DEFAULT_CAP_MIN;

	}


	bool CheckXMargin(GameObject cible)
	{
		// Returns true if the distance between the camera and the followed object in the x axis is greater than the x margin.
		return Mathf.Abs(transform.position.x - cible.transform.position.x) > xMargin;
	}
	
	
	bool CheckYMargin(GameObject cible)
	{
		// Returns true if the distance between the camera and the followed object in the y axis is greater than the y margin.
		return Mathf.Abs(transform.position.y - cible.transform.position.y) > yMargin;
	}
	

	/// <summary>
	/// Follows target when set, otherwise the player; clearing target with setTarget(null) returns
	/// to the player.
	/// </summary>
	void FixedUpdate ()
	{

		if (target != null) {
			Track (target);
		}
		else {
			Track (player);
		}



		// The scroll value goes to Zoom(float), which hands it to Zoom(bool): wheel up zooms in.
		if (Input.GetAxis ("Mouse ScrollWheel") != 0f) {
			Zoom (Input.GetAxis ("Mouse ScrollWheel"));

		}
	}

	public void setTarget(GameObject c)
	{
		target = c;
	}

	void Track(GameObject cible)
	{
		// Starting from the current position keeps the camera still on an axis while the followed
		// object is within the margin.
		float targetX = transform.position.x;
		float targetY = transform.position.y;


		// If the player has moved beyond the x margin...
		if(CheckXMargin(cible))
			// ... the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
			targetX = Mathf.Lerp(transform.position.x, cible.transform.position.x, xSmooth * Time.deltaTime);
		
		// If the player has moved beyond the y margin...
		if(CheckYMargin(cible))
		{
			// ... the target y coordinate should be a Lerp between the camera's current y position and the player's current y position.
			if (!stopY) {
				targetY = Mathf.Lerp (transform.position.y, cible.transform.position.y, ySmooth * Time.deltaTime);
			} else {
				// With stopY set the camera eases toward y -1.5 instead of the target, but only
				// once the target leaves the y margin.
				targetY = Mathf.Lerp (transform.position.y, DEFAULT_Y, ySmooth * Time.deltaTime);
			
			}
		}

		if (!stopY) {
			// cap is added only while following vertically.
			transform.position = new Vector3 (targetX, targetY + cap, transform.position.z);


		} else {
			transform.position = new Vector3 (targetX, targetY, transform.position.z);
		}


	}


	void Zoom(bool a)
	{
		if (a) 
		{
			// Both caps are 0.1, so cap stays at 0.1 and only the orthographic size changes.
			if (cap > DEFAULT_CAP_MIN) 
			{
				cap -= DEFAULT_CAP_MIN;
			}

			// Size steps by 0.2, so bounds are approximate: it stops just under 12 and just over
			// 16.875.
			if (cam.GetComponent<Camera>().orthographicSize > 12) 
			{
				cam.GetComponent<Camera>().orthographicSize -=0.2f;
			}

		} 
		else
		{
			if (cap < DEFAULT_CAP_MAX) 
			{
				cap += DEFAULT_CAP_MIN;
			}

			if (cam.GetComponent<Camera>().orthographicSize < 16.875f) 
			{
				cam.GetComponent<Camera>().orthographicSize+=0.2f;
			}
		}
	}




	void Zoom (float z)
	{
		Zoom (z > 0f);
	}
}
