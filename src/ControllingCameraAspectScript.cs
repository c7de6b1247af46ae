/*
 * Fits the camera viewport to a 0.5625 width-to-height aspect once at Start, with bars above and
 * below or at the sides.
 */
using UnityEngine;

public class ControllingCameraAspectScript : MonoBehaviour
{
	
	void Start()
	{
		//Set the Width And Height Of Your Game Aspect
		float targetaspect = 0.5625f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		
		// For 1080x2400, 0.45/0.5625 gives 0.8, so the height is 0.8 and y is 0.1. For 1536x2048,
		// 1.333 gives a width of 0.75 and an x of 0.125.
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		if (scaleheight < 1.0f)
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}
}
