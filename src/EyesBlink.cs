/*
 * Shows the closed sprite on every eye renderer for blinkDuration seconds. It repeats at random
 * intervals between blinkFrequencyMin and blinkFrequencyMax, counted down in Update, and a
 * coroutine restores the open sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EyesBlink : MonoBehaviour
{
	public SpriteRenderer[] eyes;

	public Sprite OpenedEye;
	public Sprite ClosedEye;
	public float blinkDuration = 0.1f;
	public float blinkFrequencyMin = 2;
	public float blinkFrequencyMax = 5;
	private float nextBlinkTime;

	private void Start()
	{
		nextBlinkTime = Random.Range(blinkFrequencyMin,blinkFrequencyMax);
	}

	private void Update()
	{
		nextBlinkTime-=Time.deltaTime;

		if(nextBlinkTime<0)
		{
			StartCoroutine(BlinkCoroutine());
			nextBlinkTime = Random.Range(blinkFrequencyMin,blinkFrequencyMax);
		}
	}

	private IEnumerator BlinkCoroutine()
	{
		SetSpritesToEyes(ClosedEye);

		// Waits in scaled game time.
		yield return new WaitForSeconds(blinkDuration);

		SetSpritesToEyes(OpenedEye);
	}

	private void SetSpritesToEyes(Sprite eyeSprite)
	{
		foreach (var item in eyes)
		{
			item.sprite = eyeSprite;
		}
	}
}
