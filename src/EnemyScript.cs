/*
 * Drives the monster by rolling its 2D rigidbody. Awake parents it under World and starts the walk
 * clip and walk sound, and FixedUpdate waits for AudioManager.hasLerped before applying torque.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public float walkSpeed;
	public float spawnSpeed;
	public float spawnTimer;
	public float spinForce;

	public GameObject worldObj;

	private bool spawnBoosted;

	private AudioManager audioShare;

	public GameObject audioManagerObj;

	public GameObject enemy;
	public Animation enemyAnim;
	public AnimationClip walk;

	// Use this for initialization
	void Awake () {

		worldObj = GameObject.Find("World");

		if(worldObj != null){
			transform.parent = worldObj.transform;
		}

		enemy = GameObject.FindWithTag("EnemyGeo");
		enemyAnim = enemy.GetComponent<Animation>();
		enemyAnim.clip = walk;

		if(enemyAnim.clip != null){
			enemyAnim.Play("Walk");
		}
		
		// Unity adds a (Clone) suffix to the names of instantiated copies, so only an object named
		// Enemy(Clone) skips the one-time spawnSpeed push.
		if(this.name != "Enemy(Clone)"){
			spawnBoosted = false;
		}
		else
		{
			spawnBoosted = true;
		}


		if(GameObject.Find ("AudioManagerObj") != null){
			
			audioManagerObj = GameObject.Find ("AudioManagerObj");
			audioShare = audioManagerObj.GetComponent<AudioManager> ();
			audioShare.PlayEnemyWalkSound ();

		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(spawnTimer > 0){
			spawnTimer -= Time.deltaTime;
		}
	}

	void FixedUpdate()
	{
		if (VictoryScript.hasGem) {
			rigidbody2D.isKinematic = true;
		}
		// No torque is applied until the shared hasLerped flag is set. After that, walkSpeed
		// torque is added every step until a win or a loss makes the body kinematic.
		if(AudioManager.hasLerped){
			if(!spawnBoosted){
				rigidbody2D.AddTorque(spawnSpeed);
				spawnBoosted = true;
			}
			
			if (GameMaster.hasWon || GameMaster.isDead){
				rigidbody2D.isKinematic = true;
			}
			else
			{			
				
				rigidbody2D.AddTorque(walkSpeed);
			}
		}
	}
}
