using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Iron05Audio : MonoBehaviour 
{ 
	public GameObject audioManagerObj;
	public Animator iron5Anim;
	
	private GameMaster gameMaster;
	
	private void Awake () 
	{ 
		gameMaster = GameObject.Find("PlayerHub").GetComponent<GameMaster>();
		
		audioManagerObj = GameObject.Find("AudioManagerObj");
		
		iron5Anim = audioManagerObj.GetComponent<Animator>();
		
		// The animator is enabled only when currentLevel is 52; otherwise it just gets the
		// stopFade trigger, and an audio manager without one is left alone.
		if(iron5Anim != null && gameMaster.currentLevel == 52)
		{ 
			iron5Anim.enabled = true;
		}
		else if (iron5Anim != null)
		{ 
			iron5Anim.SetTrigger("stopFade");
		}
	}
	
	private void Update () 
	{ 
		if (iron5Anim == null)
			return;
		if (GameMaster.hasWon == true || GameMaster.isDead == true) 
		{ 
			iron5Anim.SetTrigger("stopFade");
			
			StartCoroutine("AnimBufferTimer");
		}
		else
		{ 
			iron5Anim.SetTrigger("Restart");
		}
	}//update end
	
	public IEnumerator AnimBufferTimer()
	{ 
		// Waits one second so stopFade can play before the animator is switched off.
		yield return new WaitForSeconds (1);
		iron5Anim.enabled = false;
	}
	
}//class end
