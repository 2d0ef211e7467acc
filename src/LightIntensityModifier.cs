/*
 * Makes a light flicker around a level that TurnOnLight tweens. Each frame, a sine-based noise is
 * multiplied by that level, and the flame object is scaled by the same level.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class LightIntensityModifier : MonoBehaviour
{
	public new Light light;
	public GameObject flame;
	float lightIntensity = 1;
    void Start()
    {
		TurnOnLight(.2f);
	}

	// Update is called once per frame
	void Update()
    {
        LightNoise();
		flame.transform.localScale = Vector3.one * lightIntensity;
	}

	public void TurnOnLight(float value, float time = 1)
	{
		// The tween starts from the current level, so changes are smooth even mid-tween.
		DOTween.To(x => lightIntensity = x, lightIntensity, value, time);
	}
	void LightNoise()
	{
		float noise = Mathf.Sin(Time.time * 15);
		noise += Mathf.Sin(Time.time * 1);
		noise += Mathf.Sin(Time.time * 10);
		noise += Mathf.Sin(Time.time * 5);
		noise /= 4;
		// The average of four sines lies in -1 to 1. Mapping it to 0–1, dividing by 4 and adding
		// 0.75 keeps the noise between 0.75 and 1.
		noise = (noise + 1) / 2;
		noise /= 4;
		noise += 0.75f;

		light.intensity = noise * lightIntensity;
	}
}
