/*
 * When the player hub touches a side monster collider, this pushes its spin back and holds a
 * one-second cool-down in a static flag.
 */
using UnityEngine;
using System.Collections;

public class MonsterColliderScript : MonoBehaviour {

	GameMaster gameMaster;
	public static bool canBounceBack;
	public float cookieBounceBackTorqueA = 10.0f;
	public float cookieBounceBackTorqueB = 15.0f;


	// Use this for initialization
	void Start ()
	{
		canBounceBack = true;
		gameMaster = GameObject.Find("PlayerHub").GetComponent<GameMaster>();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
			if (other.gameObject.tag == "MonsterColliderLEFT") {
				// Left hits apply negative torque scaled by B and right hits apply positive torque
				// scaled by A; with a spinSpeed of 2 and the default values, that is -30 or +20.
				gameMaster.playerHub.rigidbody2D.AddTorque (gameMaster.spinSpeed * -cookieBounceBackTorqueB);
			}		
			else if (other.gameObject.tag == "MonsterColliderRIGHT") {
				gameMaster.playerHub.rigidbody2D.AddTorque (gameMaster.spinSpeed * cookieBounceBackTorqueA);
			}			
	
			// This runs for every trigger, including tags that neither branch matches.
			StartCoroutine ("BounceBackCoolDownTimer");
	}

	public IEnumerator BounceBackCoolDownTimer()
	{
		canBounceBack = false;
		yield return new WaitForSeconds(1f);
		canBounceBack = true;
	}	

	
}
