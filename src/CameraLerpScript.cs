using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the camera on the player, pans back to its resting view, and on death pans from there
/// back to the player.
/// </summary>
public class CameraLerpScript : MonoBehaviour
{
	//Transform variables
	private Vector3 startPos;
	private Vector3 lerpPos;
	private Vector3 playerPos;
	
	//Lerp variables
	public float speed;
	private float startTime;
	private float journeyLength;
	public float cameraSmooth;
	
	//Camera Zoom Variables
	public float cameraZoomAmount;
	private float tParam;
	
	private bool hasLerped;
	public static bool hasLerpedBack;
	private bool hasReset;
	
	//Additional Variables
	public float initialWait;
	private bool hasWaited;
	public float finalWait;
	
	void Awake()
	{
		// Cleared on load so device tilt stays off until the opening pan has reached the resting
		// view.
		AudioManager.hasLerped = false;
	}

	void Start()
	{
		//Set Player Position
		playerPos = GameObject.FindGameObjectWithTag ("player").transform.position;
		
		//Set Camera position upon Level Start
		lerpPos = new Vector3 (playerPos.x, playerPos.y, transform.position.z + cameraZoomAmount);
		startPos = transform.position;
		// The resting view is kept in startPos before the jump to the player.
		transform.position = lerpPos;

		startTime = Time.time;
		
		// Zero if the camera already sits at the player view; fracJourney then divides by zero.
		journeyLength = Vector3.Distance (lerpPos, startPos);
	}
	
	void Reset()
	{
		//Set Player Position
		playerPos = GameObject.FindGameObjectWithTag ("player").transform.position;
		
		//Set Camera position upon Level Start
		lerpPos = new Vector3 (playerPos.x, playerPos.y, startPos.z + cameraZoomAmount);
		// Zoomed from the resting view's depth, since the camera may not have returned yet; the
		// death pan runs from where it is now toward the player.
		startPos = transform.position;

		startTime = Time.time;
		
		journeyLength = Vector3.Distance (lerpPos, startPos);
		
		hasLerpedBack = false;
		hasReset = true;
	}

	void Update()
	{
		//Initial wait
		if (initialWait > 0) {
			initialWait -= Time.deltaTime;
		}

		//Once already waited
		if (initialWait <= 0) {
			
			if (!hasWaited) {
				
				// Restarts the pan clock so the opening pan begins only after initialWait.
				startTime = Time.time;
				
				hasWaited = true;
			}

			if (GameMaster.hasWon && finalWait > 0
			    || GameMaster.isDead && finalWait > 0) {
				
				finalWait -= Time.deltaTime;
			}
			
			if (finalWait <= 0) {

				//Reset has not ran, Dead or Won
				if (!hasReset && GameMaster.isDead || !hasReset && GameMaster.hasWon) {
					// Invoked on win too, so hasReset also stops the opening pan branch from
					// running again.
					this.Invoke ("Reset", 0);
				}
				
				//If not yet Lerped back, Dead and Reset has ran
				if (!hasLerpedBack && GameMaster.isDead && hasReset) {
					
					//Lerp the Camera back
					float distCovered = (Time.time - startTime) * speed;
					// Example: speed 5 and journeyLength 20 reach the target after 4 seconds; Lerp
					// clamps past 1.
					float fracJourney = distCovered / journeyLength;
					transform.position = Vector3.Lerp (startPos, lerpPos, fracJourney);

					//If Slerp Speed less than 0.7 
					if (cameraSmooth < 0.7f) {
						cameraSmooth += Time.deltaTime / 2;
					}
					
					//Using variable calculate the cameraSmooth time multiplied by the deltaTime
					tParam += cameraSmooth * Time.deltaTime;
					
				// Exact equality works because Lerp returns the end point once fracJourney reaches
				// 1.
				if (transform.position == lerpPos) {
						hasLerpedBack = true;
					}
				}
			}
			
			//If not Dead, Won and hasLerped
			if (!hasLerped && !GameMaster.isDead && !GameMaster.hasWon) {

				//Distance based on speed
				float distCovered = (Time.time - startTime) * speed;
	
				//Percentage of journey completed
				float fracJourney = distCovered / journeyLength;
					
				//Set position to lerp to pl
				transform.position = Vector3.Lerp (lerpPos, startPos, fracJourney);
					
				//If Slerp Speed less than 0.7 
				if (cameraSmooth < 0.7f) {
					cameraSmooth += Time.deltaTime / 2;
				}
					
				//Using variable calculate the cameraSmooth time multiplied by the deltaTime
				tParam += cameraSmooth * Time.deltaTime;

				//Once the Camera is back to it's start, hasLerped == false to true
				if(transform.position == startPos)
				{
					// Only this frame ends the opening pan; a win or death before it leaves the
					// flag false.
					hasLerped = true;
					AudioManager.hasLerped = true;
				}
			}
		}
	}
}
