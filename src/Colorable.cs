/*
 * Blinks all child sprites red on OnTargeted or green on OnSelected, following blinkCurve over one
 * unit of scaled time, then restores white and disables itself until the next call.
 */
using UnityEngine;

public class Colorable : MonoBehaviour
{
	private SpriteRenderer[] sRens;

	public AnimationCurve blinkCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(.25f,.7f), new Keyframe(.5f,0), new Keyframe(.75f,.7f), new Keyframe(1,0));
	private bool redColor, greenColor;
	public float blinkSpeed = 1;
	private float t;

	private void Start()
	{
		sRens = GetComponentsInChildren<SpriteRenderer>();
	}

	private void SetColor(Color color)
	{
		foreach (SpriteRenderer sRen in sRens)
			sRen.color = color;
	}

	private void Update()
	{
		// blinkSpeed sets the duration: at 2, a blink lasts half a second.
		t += Time.deltaTime * blinkSpeed;

		if(t < 1f)
		{
			float c = blinkCurve.Evaluate(t);
			Color newColor = Color.white;

			// The curve value fades green and blue, so c = 0.7 gives (1, 0.3, 0.3).
			if(redColor)
				newColor = new Color(1,1-c,1-c);

			if(greenColor)
				newColor = new Color(1-c,1,1-c);

			SetColor(newColor);
		}
		else
		{
			enabled = false;
			t = 0f;
			SetColor(Color.white);
		}
	}

	private void OnTargeted()
	{
		t = 0;
		redColor = true;
		greenColor = false;
		enabled = true;
	}

	private void OnSelected()
	{
		t = 0;
		redColor = false;
		greenColor = true;
		enabled = true;
	}
}
