/*
 * A collectible dough coin that spins every physics step. On contact with a Cookie-tagged collider
 * it plays its collect trigger, reports to GameMaster, adds 10 to the level's dough and destroys
 * itself 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class DoughScript : MonoBehaviour {

	GameMaster gameMaster;
	GameObject gameMasterObj;

	public ParticleSystem doughParticle;

	public Animator coinAnim;
	// Use this for initialization
	void Start () 
	{
		coinAnim = GetComponentInChildren<Animator>();
		gameMasterObj = GameObject.Find ("PlayerHub");
		gameMaster = gameMasterObj.GetComponent<GameMaster> ();
	}
	
	void FixedUpdate () 
	{
		if (VictoryScript.hasGem) {
			PlayCoinMissedAnim();
		}
		// Rotate takes degrees per call, so 2 per step at Unity's default 0.02-second fixed step
		// gives 100 degrees per second.
		transform.Rotate(Vector3.up * DoughSpinSpeed);

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Cookie")
		{
			coinAnim.SetTrigger("Collect");
			// Disabling the collider first keeps a second contact from counting the same coin
			// again.
			collider2D.enabled = false;
			gameMaster.CollectDough();
			gameMaster.UpdateCollectedDoughForVictoryAnim();
			gameMaster.doughFromCurrentLevel += 10;
			doughParticle.Play();
			StartCoroutine("DestroyDough");

		}
	}
	IEnumerator DestroyDough()
	{
		yield return new WaitForSeconds(0.3f);
		doughParticle.Stop();
		Destroy(gameObject);
	}

	public void PlayCoinMissedAnim()
	{
		coinAnim.SetTrigger ("Missed");
	}



	public float DoughSpinSpeed = 2f;
}
