using UnityEngine;
using System.Collections;

public class CounterScript : MonoBehaviour {

	public float counter;
	public float scoreTarget;
	public float waitTiming;


	/// <summary>
	/// Raises counter by one every waitTiming seconds by restarting itself, then clamps it to
	/// scoreTarget once it passes that value.
	/// </summary>
	IEnumerator Counter(){
		
		yield return new WaitForSeconds(waitTiming);

		// Because the test is <=, counter goes one past scoreTarget before being clamped back to
		// it.
		if (counter <= scoreTarget) {
						counter++;
						StartCoroutine ("Counter");
		} else {
			counter = scoreTarget;
			yield return null;
		}
	}	


}
