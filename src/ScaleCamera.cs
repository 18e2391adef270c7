/*
 * Sets the main camera's orthographic size for a 1280 by 800 design. Screens with an aspect of 1.6
 * or wider get 800 / 4 / 30, about 6.67.
 */
using UnityEngine;

public class ScaleCamera : MonoBehaviour
{
	private void Awake()
	{
		int SIZE_DEFAULT = 30;
		float currentAspect = (float)Screen.width / Screen.height;
        float width = 1280;
        float height = 800;
		float defaultAspect = width / height;
		
		if (currentAspect >= defaultAspect)
		{
			Camera.main.orthographicSize = height / 4 / SIZE_DEFAULT;
		}
		else
		{
			// For 4:3, scale is 1.6 / 1.333 = 1.2 and size is 8. That keeps the visible width of
			// 21.33 units the same as at 1.6.
			float scale = defaultAspect / currentAspect;
			Camera.main.orthographicSize = height / 4 / SIZE_DEFAULT * scale;
		}
	}
}
