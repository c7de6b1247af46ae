using UnityEngine;
using System.Collections;

public class CounterScript : MonoBehaviour {

	public float counter;
	public float scoreTarget;
	public float waitTiming;


	/// <summary>
	/// Raises counter by one every waitTiming seconds by restarting itself, until it reaches
	/// scoreTarget.
	/// </summary>
	IEnumerator Counter(){
		
		yield return new WaitForSeconds(waitTiming);

		if (counter < scoreTarget) {
						counter++;
						StartCoroutine ("Counter");
		} else {
			counter = scoreTarget;
			yield return null;
		}
	}	


}
